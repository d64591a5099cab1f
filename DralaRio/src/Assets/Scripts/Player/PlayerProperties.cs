/*
 * Holds the player's stats in three PlayerValues sets (defaults, a saved snapshot and the live
 * current values) and lets the player raise health, energy and damage by spending points in an
 * IMGUI skill point window. Pressing P toggles the window, and PlayerPropertiesApplyGUI draws it
 * through GUI.Window, so it has to run during a GUI pass. Each Add Point button charges a price
 * from costTier, indexed by that stat's level, then raises the stat. Save and load methods copy
 * the values and the skill tree between the current and saved sets. Separately, the Model/Body
 * child transforms are looked up so the body's layer and materials can follow the camera FX flag.
 */
using UnityEngine;

public class PlayerProperties : MonoBehaviour {
    #region Core Variables
    [System.NonSerialized]
    public Transform playerModel;
    /// <summary>
    /// Set by GetPlayerModel; the layer and material swaps act on it, so it stays null until
    /// InitPlayerProperties has run on an object with Model/Body children.
    /// </summary>
    private Transform playerBody;
    public Material playerSkin, playerSkinFX;
    /// <summary>
    /// LoadDefaultValues reads defaultValues, SaveValues writes savedValues, and spending and
    /// AddPoints change currentValues.
    /// </summary>
    public PlayerValues defaultValues = new PlayerValues();
    public PlayerValues savedValues = new PlayerValues();
    public PlayerValues currentValues = new PlayerValues();

    /* Materials */
    private Material[] defaultMaterials = new Material[3];
    /// <summary>
    /// One-shot flag: it starts true so the first ApplyPlayerMaterials call applies the set for the
    /// current camera mode, and after that only the U key re-arms it, so flipping cameraFXEnabled
    /// alone swaps nothing until U is pressed.
    /// </summary>
    private bool changeMaterial = true;
    #endregion

    #region SkillPoint Variables
    /* Skill Point Window */
    private Texture2D skillBar;
    /// <summary>
    /// Only the 300x400 size matters, because PlayerPropertiesApplyGUI rebuilds the rect on every
    /// call.
    /// </summary>
    private Rect skillPointWindowRect = new Rect(0, 0, 300, 400);
    public GUISkin skillPointGUISkin;
    private bool showSkillPointWindow = false;

    /* Skill Point Progression */
    public SkillPoint.SkillTree currentSkillPoints = new SkillPoint.SkillTree();
    /// <summary>
    /// Snapshot written by SaveSkillPointValues and read back by LoadSkillPointValues.
    /// </summary>
    private SkillPoint.SkillTree savedSkillPoints = new SkillPoint.SkillTree();
    /// <summary>
    /// Price of the next point at each level, with level as the index (0..5). Health, for example,
    /// costs 50, then 500, up to 25000 for the sixth point, and 25000 for every point after that.
    /// </summary>
    private int[] costTier = new int[] { 50, 500, 2500, 5000, 10000, 25000 };
    #endregion

    #region Custom Assist Variables
    public Transform[] customTransforms;
    #endregion

    #region Initializers
    /// <summary>
    /// Must run before any material swap, since those dereference playerBody.
    /// </summary>
    public void InitPlayerProperties(GameObject gameobj, HUD hud) {
        GetPlayerModel(gameobj);
    }

    public void StartPlayerProperties(SystemConfig systemConfig) {
        // Without the custom settings flag, currentValues keeps whatever it was given beforehand.
        if (systemConfig.gp_usecustomSettings) {
            currentValues.health = systemConfig.gp_health;
            currentValues.maxHealth = systemConfig.gp_maxHealth;
            currentValues.energy = systemConfig.gp_energy;
            currentValues.maxEnergy = systemConfig.gp_energyMax;
        }
    }

    public void ApplyPlayerProperties(GameObject gameobj, CameraController cameraController) {
    }
    #endregion

    #region Player Model Management
    private void GetPlayerModel(GameObject gameobj) {
        // Looks up Model under the given object, then Body under Model; if either is missing it
        // logs an error and leaves the field null.
        playerModel = gameobj.transform.FindChild("Model");
        playerBody = null != playerModel ? playerModel.FindChild("Body") : null;
        if (null == playerModel || null == playerBody) {
            Debug.LogError("INIT: Player Model Or Body Not Found");
        }
    }

    private void GetPlayerDefaultMaterials(Transform target) {
        // Copies the first three materials of target's renderer, so the target needs at least
        // three.
        for (int i = 0; i < defaultMaterials.Length; i++) {
            defaultMaterials[i] = target.renderer.materials[i];
        }
    }

    private void ApplyPlayerMaterials(CameraController cameraController) {
        // U only re-arms the swap after one has already been applied.
        if (Input.GetKeyDown(KeyCode.U) && !changeMaterial) {
            changeMaterial = true;
        }

        // With FX on, all three slots get playerSkinFX and the body moves to layer 9; with FX off,
        // the body returns to layer 0 and to defaultMaterials, which GetPlayerDefaultMaterials
        // must fill first.
        if (cameraController.cameraFXEnabled) {
            if (changeMaterial) {
                Material[] temp = new Material[3];
                for (int i = 0; i < temp.Length; i++) {
                    temp[i] = playerSkinFX;
                }

                playerBody.gameObject.layer = 9;
                playerBody.transform.renderer.materials = temp;
                changeMaterial = false;
            }
        }
        else {
            if (changeMaterial) {
                playerBody.gameObject.layer = 0;
                playerBody.transform.renderer.materials = defaultMaterials;
                changeMaterial = false;
            }
        }
    }
    #endregion

    /* Player Values */
    #region PlayerAttributes
    public void AddPoints(string type) {
        // Raises a stat by one at no point cost; matching is case-sensitive, and any other string
        // changes nothing.
        switch (type) {
            case "Damage":
                currentValues.damage += 1;
                break;
            case "Health":
                currentValues.maxHealth += 1;
                currentValues.health += 1;
                break;
            case "Energy":
                currentValues.maxEnergy += 1;
                currentValues.energy += 1;
                break;
        }
    }

    #region PlayerHealthManagement
    /// <summary>
    /// Only clamps health and energy down to their maximums; it never raises them or limits them at
    /// zero.
    /// </summary>
    public void ApplyAttributeLimit() {
        if (currentValues.health > currentValues.maxHealth) {
            currentValues.health = currentValues.maxHealth;
        }

        if (currentValues.energy > currentValues.maxEnergy) {
            currentValues.energy = currentValues.maxEnergy;
        }
    }
    #endregion

    #region Energy Management
    public bool EnergyManagement() {
        // Returns false only when energy is exactly zero, so a negative value still returns true.
        if (currentValues.energy == 0) {
            return false;
        }
        return true;
    }
    #endregion
    #endregion

    #region Skill Point
    private void InitSkillPoint(HUD hud) {
        // A 256x32 opaque green texture used as the fill of the three progress bars.
        skillBar = hud.CreateBarTexture(256, 32, new Color32(0, 255, 0, 255));
    }

    private void ApplySkillPoint() {
        // GetKeyDown is true only on the frame of the press, so each press toggles the window
        // once; this has to be polled every frame.
        if (Input.GetKeyDown(KeyCode.P)) {
            ShowSkillPointWindow();
        }
    }

    public void PlayerPropertiesApplyGUI() {
        // The skin is set even while the window is hidden.
        GUI.skin = skillPointGUISkin;
        if (showSkillPointWindow) {
            // Recentred on every call, so a dragged window snaps back: on a 1920x1080 screen it
            // sits at x=1060, y=340.
            skillPointWindowRect = new Rect(Screen.width / 2 + 100, Screen.height / 2 - 200, 300, 400);
            skillPointWindowRect = GUI.Window(0, skillPointWindowRect, SkillPointWindow, "Skill Point Window");
        }
    }

    private void ShowSkillPointWindow() {
        if (!showSkillPointWindow) {
            showSkillPointWindow = true;
        }
        else {
            showSkillPointWindow = false;
        }
    }

    private void SkillPointWindow(int windowID) {
        // The label next to each button shows the cost of that stat's next point.
        GUI.Label(new Rect(200, 25, 100, 25), "Points Left: " + currentValues.points.ToString());
        if (GUI.Button(new Rect(200, 50, 50, 25), "Add Point")) {
            SpendPointsToHealth();
        }
        GUI.Label(new Rect(250, 50, 100, 25), costTier[currentSkillPoints.health.level].ToString());
        if (GUI.Button(new Rect(200, 100, 50, 25), "Add Point")) {
            SpendPointsToEnergy();
        }
        GUI.Label(new Rect(250, 100, 100, 25), costTier[currentSkillPoints.energy.level].ToString());
        if (GUI.Button(new Rect(200, 150, 50, 25), "Add Point")) {
            SpendPointsToDamage();
        }
        GUI.Label(new Rect(250, 150, 100, 25), costTier[currentSkillPoints.damage.level].ToString());

        GUI.Label(new Rect(10, 50, 100, 25), "Health: " + currentSkillPoints.health.spendPoints);
        // A clipping group spendPoints*15 pixels wide shows only that much of the 256-pixel bar.
        // Four points show 60 px, and from 18 points (270 px) the bar is fully shown.
        GUI.BeginGroup(new Rect(10, 75, currentSkillPoints.health.spendPoints * 15, 16));
        GUI.DrawTexture(new Rect(0, 0, 256, 16), skillBar, ScaleMode.ScaleAndCrop);
        GUI.EndGroup();

        GUI.Label(new Rect(10, 100, 100, 25), "Energy: " + currentSkillPoints.energy.spendPoints);
        GUI.BeginGroup(new Rect(10, 125, currentSkillPoints.energy.spendPoints * 15, 16));
        GUI.DrawTexture(new Rect(0, 0, 256, 16), skillBar, ScaleMode.ScaleAndCrop);
        GUI.EndGroup();

        GUI.Label(new Rect(10, 150, 100, 25), "Damage: " + currentSkillPoints.damage.spendPoints);
        GUI.BeginGroup(new Rect(10, 175, currentSkillPoints.damage.spendPoints * 15, 16));
        GUI.DrawTexture(new Rect(0, 0, 256, 16), skillBar, ScaleMode.ScaleAndCrop);
        GUI.EndGroup();
    }

    private void SpendPointsToHealth() {
        // Below the last tier a purchase charges the price and advances the level; at the last
        // tier it charges the top price without advancing, so the level stays within costTier.
        // With 600 points at level 0, the first click leaves 550 (level 1), the second leaves 50
        // (level 2), and the third fails its balance check.
        if (currentSkillPoints.health.level < costTier.Length - 1) {
            if (CheckBalance(currentSkillPoints.health.level)) {
                currentValues.points -= costTier[currentSkillPoints.health.level];
                currentValues.maxHealth++;
                currentValues.health++;
                /* increment stat points */
                currentSkillPoints.health.spendPoints++;

                /* level up integer for our cost */
                currentSkillPoints.health.level++;

                // Health and max health rise together, so this clamp only changes health if it was
                // already above the maximum.
                ApplyAttributeLimit();
            }
        }
        else if (currentSkillPoints.health.level == costTier.Length - 1) {
            if (CheckBalance(currentSkillPoints.health.level)) {
                currentValues.points -= costTier[currentSkillPoints.health.level];
                currentValues.maxHealth++;
                currentValues.health++;
                /* increment stat points */
                currentSkillPoints.health.spendPoints++;

                ApplyAttributeLimit();
            }
        }
        // Because the level has already advanced, this logs the cost of the next point, not the
        // one just paid.
        Debug.Log("SpendPointsToHealth(): Cost: " + costTier[currentSkillPoints.health.level] + " Spend Points: " + currentSkillPoints.health.spendPoints);
    }

    private void SpendPointsToEnergy() {
        // Same tier scheme as health, without the clamp call.
        if (currentSkillPoints.energy.level < costTier.Length - 1) {
            if (CheckBalance(currentSkillPoints.energy.level)) {
                currentValues.points -= costTier[currentSkillPoints.energy.level];
                currentValues.maxEnergy++;
                currentValues.energy++;
                /* increment stat points */
                currentSkillPoints.energy.spendPoints++;

                /* level up integer for our cost */
                currentSkillPoints.energy.level += 1;
            }
        }
        else if (currentSkillPoints.energy.level == costTier.Length - 1) {
            if (CheckBalance(currentSkillPoints.energy.level)) {
                currentValues.points -= costTier[currentSkillPoints.energy.level];
                currentValues.maxEnergy++;
                currentValues.energy++;

                /* increment stat points */
                currentSkillPoints.energy.spendPoints++;
            }
        }
        Debug.Log("SpendPointsToEnergy(): Cost: " + costTier[currentSkillPoints.energy.level] + " Spend Points: " + currentSkillPoints.energy.spendPoints);
    }

    /// <summary>
    /// Same tier scheme, raising damage, which has no maximum.
    /// </summary>
    private void SpendPointsToDamage() {
        if (currentSkillPoints.damage.level < costTier.Length - 1) {
            if (CheckBalance(currentSkillPoints.damage.level)) {
                currentValues.points -= costTier[currentSkillPoints.damage.level];
                currentValues.damage++;
                /* increment stat point */
                currentSkillPoints.damage.spendPoints++;

                /* level up integer for our cost */
                currentSkillPoints.damage.level++;
            }
        }
        else if (currentSkillPoints.damage.level == costTier.Length - 1) {
            if (CheckBalance(currentSkillPoints.damage.level)) {
                currentValues.points -= costTier[currentSkillPoints.damage.level];
                currentValues.damage++;
                /* increment stat point */
                currentSkillPoints.damage.spendPoints++;
            }
        }

        Debug.Log("SpendPointsToDamage(): Cost: " + costTier[currentSkillPoints.damage.level] + " Spend Points: " + currentSkillPoints.damage.spendPoints);
    }

    /// <summary>
    /// An exact balance passes: 50 points at level 0 buys the point and leaves 0; callers keep i
    /// within 0..5.
    /// </summary>
    private bool CheckBalance(int i) {
        if (currentValues.points - costTier[i] >= 0) {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Copies field by field, so later spending does not change the snapshot; the points balance is
    /// saved by SaveValues, not here.
    /// </summary>
    public void SaveSkillPointValues() {
        savedSkillPoints.health.level = currentSkillPoints.health.level;
        savedSkillPoints.health.spendPoints = currentSkillPoints.health.spendPoints;
        savedSkillPoints.energy.level = currentSkillPoints.energy.level;
        savedSkillPoints.energy.spendPoints = currentSkillPoints.energy.spendPoints;
        savedSkillPoints.damage.level = currentSkillPoints.damage.level;
        savedSkillPoints.damage.spendPoints = currentSkillPoints.damage.spendPoints;

        Debug.Log("SkillPointSystem: SaveValues(): " +
                "\nHealth Tier: " + savedSkillPoints.health.level + "\nHealth Points: " + savedSkillPoints.health.spendPoints +
                "\nEnergy Tier: " + savedSkillPoints.energy.level + "\nEnergy Points: " + savedSkillPoints.energy.spendPoints +
                "\nDamage Tier: " + savedSkillPoints.damage.level + "\nDamage Points: " + savedSkillPoints.damage.spendPoints);
    }

    /// <summary>
    /// Restores only the skill tree; the stats and points that went with those levels come back
    /// through LoadSavedValues.
    /// </summary>
    public void LoadSkillPointValues() {
        currentSkillPoints.health.level = savedSkillPoints.health.level;
        currentSkillPoints.health.spendPoints = savedSkillPoints.health.spendPoints;
        currentSkillPoints.energy.level = savedSkillPoints.energy.level;
        currentSkillPoints.energy.spendPoints = savedSkillPoints.energy.spendPoints;
        currentSkillPoints.damage.level = savedSkillPoints.damage.level;
        currentSkillPoints.damage.spendPoints = savedSkillPoints.damage.spendPoints;

        Debug.Log("SkillPointSystem: LoadValues(): " +
                "\nHealth Tier: " + currentSkillPoints.health.level + "\nHealth Points: " + currentSkillPoints.health.spendPoints +
                "\n Energy Tier: " + currentSkillPoints.energy.level + "\n Energy Points: " + currentSkillPoints.energy.spendPoints +
                "\n Damage Tier: " + currentSkillPoints.damage.level + "\n Damage Points: " + currentSkillPoints.damage.spendPoints);
    }
    #endregion

    #region PlayerPropertiesValueManagement
    public void SaveValues() {
        // Health and energy are filled to their maximums first, so saving also heals the live
        // player and the snapshot always holds full values.
        currentValues.health = currentValues.maxHealth;
        currentValues.energy = currentValues.maxEnergy;
        savedValues.health = currentValues.health;
        savedValues.maxHealth = currentValues.maxHealth;
        savedValues.energy = currentValues.energy;
        savedValues.maxEnergy = currentValues.maxEnergy;
        savedValues.damage = currentValues.damage;
        savedValues.points = currentValues.points;
    }

    public void LoadSavedValues() {
        // Restores all six fields, including the points balance.
        currentValues.health = savedValues.health;
        currentValues.maxHealth = savedValues.maxHealth;
        currentValues.energy = savedValues.energy;
        currentValues.maxEnergy = savedValues.maxEnergy;
        currentValues.damage = savedValues.damage;
        currentValues.points = savedValues.points;
    }

    public void LoadDefaultValues() {
        // Only health, energy and damage are reset; maxHealth, maxEnergy and points keep their
        // current values, so health can end up above the maximum until ApplyAttributeLimit runs.
        currentValues.health = defaultValues.health;
        currentValues.energy = defaultValues.energy;
        currentValues.damage = defaultValues.damage;
        Debug.Log("PlayerProperties: LoadDefaultValues() " +
                  "\nHealth: " + currentValues.health +
                  "\nEnergy: " + currentValues.energy);
    }
    #endregion

}
