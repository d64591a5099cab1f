/*
 * Draws and drives a rotating ring menu for the HUD. Start builds one Element per ring from prefab
 * transforms and parks the skill, map and menu icons on their rings' slots. Each Update, while
 * isActive is set, it rotates the rings, restyles the icons of rings 0 to 3, reads input and plays
 * feedback sounds. The rings turn by easing the shared angle toward targetAngle, which
 * NavigateInMenu moves in steps of elementDistance, and the skill and map select actions stay
 * locked through enableButtons until the two meet. The input direction places an indicator around
 * the active ring, and ApplyActiveSlot turns that indicator's rotation into activeSlot, which the
 * icon methods read on the next frame.
 */
using UnityEngine;

public class GameHUD : MonoBehaviour {
	
	// Instanced elements
	public Transform[] numberElement = new Transform[10];
	private Transform gameobj;
	/// <summary>
	/// One Element per ring, built in Start; the Apply methods address them by fixed index: 0
	/// inventory, 1 skills, 2 map and 3 menu.
	/// </summary>
	private Element[] mainElement;
	public Transform innerElement;
	public Transform outerElement;
	public Transform innerElementSmall;
	public Transform slotElement;
	public Transform slotElementSmall;
	public Transform indicatorElement;
	/// <summary>
	/// Template carrying a TextMesh, cloned for every text label created at run time.
	/// </summary>
	public Transform _textElement;
	/// <summary>
	/// One label per ring, moved onto that ring's inner element each frame and hidden while a slot
	/// on the ring is selected.
	/// </summary>
	public Transform[] textElement;
	public Transform[] buttonIcons;
	public Transform[] inventoryIcons;
	public Transform[] inventoryDescriptions;
	public Transform[] skillIcons;
	public Transform[] skillDescriptions;
	private Transform textElementSkillPointCost;
	private TextMesh skillPointCostTextMesh;
	private Transform textElementCurrentPoints;
	private TextMesh currentPointsTextMesh;
	public Transform[] mapIcons;
	public Transform[] mapDescriptions;
	private Transform textElementMap;
	private TextMesh textMeshMap;
	public Transform[] menuIcons;
	public Transform[] menuDescriptions;

	// Globals
	public int elements = 3;
	public float radius = 13.5f;
	/// <summary>
	/// Current rotation of the ring set in degrees, eased toward targetAngle each frame; Start
	/// overwrites the initial value.
	/// </summary>
	private float angle = -22.5f, targetAngle;
	public float elementDistance = 66.6f;
	/// <summary>
	/// Slot count per ring in ring order; Start replaces it when its length differs from the ring
	/// count.
	/// </summary>
	private int[] elementSlots = new int[] {8, 8, 3, 2};
	public float slotRadius = 6;
	public float indicatorRadius = 5.5f;
	/// <summary>
	/// Selected slot on the active ring, or -1 while no direction is held; rewritten by
	/// ApplyActiveSlot each frame.
	/// </summary>
	public int activeSlot = -1;
	public int activeElement = 1;
	/// <summary>
	/// True only while the rings are within 0.05 degrees of targetAngle; the skill purchase and the
	/// map select check it.
	/// </summary>
	public bool enableButtons = true;
	/// <summary>
	/// Update returns at once while this is false, so no input is read and nothing moves.
	/// </summary>
	public bool isActive;
	/// <summary>
	/// Values from the previous frame, used by SlotTest and ElementTest to detect changes. Both
	/// start at -1, so the first active frame plays the ring sound for activeElement 1 but no slot
	/// sound while activeSlot is also -1.
	/// </summary>
	private int lastActiveSlot = -1;
	private int lastActiveElement = -1;

	// Variables
	private PlayerProperties playerProperties;
	public AudioSource audioSource;
	private AudioClipArray audioClipArray;
	private CameraController cameraController;
	private GameController gameController;
	private GameStats gameStats;

	/// <summary>
	/// Looks up collaborators by object name; GameObject.Find returns null when no object has that
	/// name, so the following GetComponent call throws if System, Player or Camera_Target is
	/// missing from the scene.
	/// </summary>
	private void Awake () {
		
		gameobj = gameObject.transform;

		// Components
		gameStats = GameObject.Find("System").GetComponent<GameStats>();
		playerProperties = GameObject.Find("Player").GetComponent<PlayerProperties>();
		cameraController = GameObject.Find("Camera_Target").GetComponent<CameraController>();

		// The clip table is read from the object that holds the audio source; PlaySoundFX needs
		// both.
		if (audioSource != null) {
			audioClipArray = audioSource.GetComponent<AudioClipArray>();
		}
	}

	/// <summary>
	/// Builds the rings before the Create methods run, because those read slot positions from the
	/// cloned slot transforms.
	/// </summary>
	private void Start () {

		mainElement = new Element[elements];

		// Example: the default 4-entry table with elements at 3 becomes {8, 8, 8}, so the table is
		// used as written only when elements is 4.
		if (elementSlots.Length != mainElement.Length) {
			elementSlots = new int[mainElement.Length];

			for (int i = 0; i < elementSlots.Length; i++) {
				elementSlots[i] = 8;
			}

		}

		for (int i = 0; i < mainElement.Length; i++) {
			// Each ring receives the total ring count, its own slot count and the prefabs;
			// InstantiateElements then fills in the cloned transforms.
			mainElement[i] = new Element(elements, elementSlots[i], innerElement, outerElement, innerElementSmall, slotElement, 0);
			InstantiateElements(mainElement[i]);
		}

		CreateSkillIcons();
		CreateMapIcons();
		CreateMenuIcons();

		// Starting rotation is 66.6 - 90 = -23.4 degrees with activeElement 1. One step to ring 0
		// subtracts 66.6 and gives -90; one step to ring 2 adds it and gives 43.2.
		angle = elementDistance-90;
		// Matching target and angle means the rings start at rest, so enableButtons turns true on
		// the first active frame.
		targetAngle = angle;
	}

	private void Update () {

		if (!isActive) return;

		// Rotations
		for (int i = 0; i < mainElement.Length; i++) {
			// Ring i is handed angle - i * elementDistance, so each ring sits 66.6 degrees behind
			// the one before it and the set turns as a whole when angle changes.
			mainElement[i].RotateMainElements(elements, transform.position, radius, angle + (i*-elementDistance), elementDistance);
			mainElement[i].RotateInnerElements();
			mainElement[i].RotateOuterElement();
			mainElement[i].RotateSlotElements(slotRadius);
			mainElement[i].SlotElementSmallPosition();
			// Keeps each ring's label on its inner element; textElement needs at least as many
			// entries as there are rings.
			textElement[i].position = mainElement[i].innerElement.position;
		}

		// Free buttons when in place
		if (Mathf.Abs(angle-targetAngle) < 0.05f) {
			enableButtons = true;
		} else {
			enableButtons = false;
		}

		// Manage functions
		ApplyMenuButtonIcons();
		ApplyInventoryIcons();
		ApplySkillsIcons();
		ApplyMapIcons();
		ApplyMenuIcons();

		// Index 10 on the camera controller is set by ApplyMapIcons; while it holds, the
		// indicator, ring navigation and slot selection are skipped, so activeElement and
		// activeSlot keep their values.
		if (cameraController.index != 10) {
			ApplyIndicator();
		}

		if (cameraController.index != 10) {
			// ApplyActiveSlot reads the indicator rotation that ApplyIndicator has just written,
			// so the two must stay in this order.
			NavigateInMenu();
			ApplyActiveSlot();
		}
		
		// Eased after navigation so a new targetAngle starts turning the rings this frame; Lerp
		// with factor 10 * deltaTime closes a fixed share of the remaining gap each frame, fast at
		// first and slowing near the target.
		angle = Mathf.Lerp( angle, targetAngle, 10 * Time.deltaTime );

		// Sound
		ElementTest();
		SlotTest();
	}

	/// <summary>
	/// Clones the prefabs for one ring: the inner element is parented to the HUD and every other
	/// part is parented to the inner element and placed on it, so they follow it when the ring
	/// moves. The Element must already hold arrays of the right length, since this method only
	/// fills them.
	/// </summary>
	private void InstantiateElements (Element element) {

		element.innerElement = Instantiate(innerElement) as Transform;
		element.innerElement.parent = gameObject.transform;

		for (int i = 0; i < element.innerElementSmall.Length; i++) {
			element.innerElementSmall[i] = Instantiate(innerElementSmall) as Transform;
			element.innerElementSmall[i].parent = element.innerElement;
			element.innerElementSmall[i].position = element.innerElement.position;
		}

		element.outerElement = Instantiate(outerElement) as Transform;
		element.outerElement.parent = element.innerElement;
		element.outerElement.position = element.innerElement.position;

		// One slot and one small slot per slot index; both arrays need at least element.slots
		// entries.
		for (int i = 0; i < element.slots; i++) {
			element.slotElement[i] = Instantiate(slotElement) as Transform;
			element.slotElement[i].parent = element.innerElement;
			element.slotElement[i].position = element.innerElement.position;

			element.slotElementSmall[i] = Instantiate(slotElementSmall) as Transform;
			element.slotElementSmall[i].parent = element.innerElement;
			element.slotElementSmall[i].position = element.innerElement.position;
		}
	}

	/// <summary>
	/// Builds extra graphics on a ring: a two-line left-aligned text to the right of center, a
	/// right-aligned number lower left, and six thin bars in a row above and to the left.
	/// </summary>
	private void InstantiateInventoryElements (Element element) {

		const string	LocationText		= "INPUT LOCATION";
		const string	PosText				= "10.00 | 50.00";
		const int		PowerText			= 5375;

		// Ten entries are allocated and the loop below fills six; the array is local, so the
		// clones are reachable only as children of the inner element.
		Transform[]		HealthElements = new Transform[10];

		element.graphicElement[0] = Instantiate(_textElement) as Transform;
		element.graphicElement[0].name = "TextElementLocation";
		element.graphicElement[0].parent = element.innerElement;
		element.graphicElement[0].position = element.innerElement.position + new Vector3(8,-4.25f,0);
		element._textElement[0] = element.graphicElement[0].GetComponent<TextMesh>();
		// Alpha 225 of 255 makes these labels slightly translucent.
		element._textElement[0].renderer.material.color = new Color32(255,255,255,225);
		element._textElement[0].text = LocationText + "\n" + PosText;
		element._textElement[0].alignment = TextAlignment.Left;
		element._textElement[0].anchor = TextAnchor.MiddleLeft;
		element._textElement[0].lineSpacing = 0.75f;

		element.graphicElement[1] = Instantiate(_textElement) as Transform;
		element.graphicElement[1].name = "TextElementPower";
		element.graphicElement[1].parent = element.innerElement;
		element.graphicElement[1].position = element.innerElement.position + new Vector3(-4.5f,-9.25f,0);
		element._textElement[1] = element.graphicElement[1].GetComponent<TextMesh>();
		element._textElement[1].renderer.material.color = new Color32(255,255,255,225);
		element._textElement[1].text = PowerText.ToString();
		element._textElement[1].alignment = TextAlignment.Right;
		element._textElement[1].anchor = TextAnchor.MiddleRight;
		element._textElement[1].lineSpacing = 0.75f;

		Vector3 HealthOffset = new Vector3(-8.75f, 2.75f, 0);
		// Each bar is a copy of the inner element prefab flattened to 0.1 on x and z and shifted
		// 1.2 units further left per index: bar 0 sits at x offset -8.75 and bar 5 at -8.75 - 6.0
		// = -14.75, all 2.75 above the ring center.
		for (int i = 0; i < 6; i ++) { 
			HealthElements[i] = Instantiate(innerElement) as Transform;
			HealthElements[i].parent = element.innerElement;
			HealthElements[i].name = "HealthElement" + i;
			HealthElements[i].localScale = new Vector3(0.1f,1,0.1f);
			HealthElements[i].position = new Vector3(element.innerElement.position.x-i*1.2f+HealthOffset.x, element.innerElement.position.y+HealthOffset.y, element.innerElement.position.z+HealthOffset.z);
		}
	}

	/// <summary>
	/// Styles the icons on ring 0 each frame. With the ring active and no slot selected every slot
	/// eases to full size; once a slot is selected it pulses and the others dim and shrink; with
	/// another ring active all return to resting size and alpha 50.
	/// </summary>
	private void ApplyInventoryIcons () {
		
		// Positions are copied every frame because the slots move with the ring.
		// inventoryDescriptions is indexed alongside inventoryIcons and may hold nulls but must be
		// at least as long, and ring 0 needs a slot per icon.
		for (int i = 0; i < inventoryIcons.Length; i++) {
			inventoryIcons[i].position = mainElement[0].slotElement[i].position;
			if (inventoryDescriptions[i] != null) {
				inventoryDescriptions[i].position = mainElement[0].innerElement.position;
			}
			byte iconAlpha = 50;

			if (activeElement == 0) {

				if (activeSlot != -1) {
					textElement[0].renderer.enabled = false;
				} else {
					textElement[0].renderer.enabled = true;
					mainElement[0].slotElement[i].renderer.material.color = new Color32(255,255,255,255);
					mainElement[0].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,255);

					// MoveTowards at 0.5 per second: a slot at 0.3 returns to 0.4 in 0.2 seconds.
					// The small slot's x scale drives both transforms, keeping slot and small slot
					// the same size.
					float scaleSpeed = Mathf.MoveTowards(mainElement[0].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
					mainElement[0].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					mainElement[0].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);

					float iconScale = Mathf.MoveTowards(inventoryIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
					inventoryIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
				}

				if (i == activeSlot) {
					// PingPong(Time.time * 2, 1) runs 0 to 1 and back once per second, so alpha
					// swings between 15 and 255; at Time.time 0.25 the ping-pong value is 0.5 and
					// alpha is 135.
					float lightPingPong = Mathf.Lerp(15, 255, Mathf.PingPong(Time.time*2f, 1.0f));
					inventoryIcons[i].renderer.material.color = new Color32(255,255,255,(byte)lightPingPong);
					
					if (inventoryDescriptions[i] != null) {
						inventoryDescriptions[i].renderer.material.color = new Color32(255,255,255,255);
					}

					mainElement[0].slotElement[i].renderer.material.color = new Color32(255,255,255,255);
					mainElement[0].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,255);
					
					float scaleSpeed = Mathf.MoveTowards(mainElement[0].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
					mainElement[0].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					mainElement[0].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);

					float iconScale = Mathf.MoveTowards(inventoryIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
					inventoryIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);

				} else {
					// With no slot selected this branch runs for every icon, as i is never -1,
					// dimming all icons to alpha 50; the shrink below applies only while some
					// other slot is selected.
					inventoryIcons[i].renderer.material.color = new Color32(255,255,255,iconAlpha);

					if (inventoryDescriptions[i] != null) {
						inventoryDescriptions[i].renderer.material.color = new Color32(255,255,255,0);
					}

					if (activeSlot != -1) {

						mainElement[0].slotElement[i].renderer.material.color = new Color32(255,255,255,32);
						mainElement[0].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,32);
						
						float scaleSpeed = Mathf.MoveTowards(mainElement[0].slotElementSmall[i].localScale.x,0.3f, 0.5f*Time.deltaTime);
						mainElement[0].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
						mainElement[0].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
						
						float iconScale = Mathf.MoveTowards(inventoryIcons[i].localScale.x,0.15f,0.5f*Time.deltaTime);
						inventoryIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
					}
				}

			} else {
					
				inventoryIcons[i].renderer.material.color = new Color32(255,255,255,iconAlpha);
				if (inventoryDescriptions[i] != null) {
					inventoryDescriptions[i].renderer.material.color = new Color32(255,255,255,0);
				}

				float scaleSpeed = Mathf.MoveTowards(mainElement[0].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
				mainElement[0].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
				mainElement[0].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
				
				float iconScale = Mathf.MoveTowards(inventoryIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
					inventoryIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
			}
		}
	}

	/// <summary>
	/// Same styling rules as ring 0, applied to ring 1 and its skill icons, followed by the rank
	/// display and purchase check, which are called every frame whatever ring is active.
	/// </summary>
	private void ApplySkillsIcons (){

		for (int i = 0; i < skillIcons.Length; i++) {
			skillIcons[i].position = mainElement[1].slotElement[i].position;
			if (skillDescriptions[i] != null) {
				skillDescriptions[i].position = mainElement[1].innerElement.position;
			}
			byte iconAlpha = 50;
			
			if (activeElement == 1) {
				
				if (activeSlot != -1) {
					textElement[1].renderer.enabled = false;
				} else {
					textElement[1].renderer.enabled = true;
					mainElement[1].slotElement[i].renderer.material.color = new Color32(255,255,255,255);
					mainElement[1].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,255);
					
					float scaleSpeed = Mathf.MoveTowards(mainElement[1].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
					mainElement[1].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					mainElement[1].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					
					float iconScale = Mathf.MoveTowards(skillIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
					skillIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
				}
				
				if (i == activeSlot) {
					float lightPingPong = Mathf.Lerp(15, 255, Mathf.PingPong(Time.time*2f, 1.0f));
					skillIcons[i].renderer.material.color = new Color32(255,255,255,(byte)lightPingPong);
					
					if (skillDescriptions[i] != null) {
						skillDescriptions[i].renderer.material.color = new Color32(255,255,255,255);
					}

					mainElement[1].slotElement[i].renderer.material.color = new Color32(255,255,255,255);
					mainElement[1].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,255);
					
					float scaleSpeed = Mathf.MoveTowards(mainElement[1].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
					mainElement[1].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					mainElement[1].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					
					float iconScale = Mathf.MoveTowards(skillIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
					skillIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
					
				} else {
					skillIcons[i].renderer.material.color = new Color32(255,255,255,iconAlpha);
					
					if (skillDescriptions[i] != null) {
						skillDescriptions[i].renderer.material.color = new Color32(255,255,255,0);
					}
					
					if (activeSlot != -1) {
						
						mainElement[1].slotElement[i].renderer.material.color = new Color32(255,255,255,32);
						mainElement[1].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,32);
						
						float scaleSpeed = Mathf.MoveTowards(mainElement[1].slotElementSmall[i].localScale.x,0.3f, 0.5f*Time.deltaTime);
						mainElement[1].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
						mainElement[1].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
						
						float iconScale = Mathf.MoveTowards(skillIcons[i].localScale.x,0.15f,0.5f*Time.deltaTime);
						skillIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
					}
				}
				
			} else {
				
				skillIcons[i].renderer.material.color = new Color32(255,255,255,iconAlpha);
				if (skillDescriptions[i] != null) {
					skillDescriptions[i].renderer.material.color = new Color32(255,255,255,0);
				}
				
				float scaleSpeed = Mathf.MoveTowards(mainElement[1].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
				mainElement[1].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
				mainElement[1].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
				
				float iconScale = Mathf.MoveTowards(skillIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
				skillIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
			}
		}
		
		// Slots 1, 2 and 3 pick the damage, health and energy level as the rank to show.
		ApplyCurrentSkillRank(GetCurrentSkillRank(playerProperties.currentSkillPoints.damage.level,playerProperties.currentSkillPoints.health.level,playerProperties.currentSkillPoints.energy.level));
		BuyNextSkillRank();
	}

	/// <summary>
	/// Maps activeSlot to the matching level passed in; every other slot, including -1, yields 0.
	/// </summary>
	int GetCurrentSkillRank (int damage, int health, int energy) {
		
		switch (activeSlot) {
		case 1:
			return damage;
		case 2:
			return health;
		case 3:
			return energy;
		case 4:
			return 0;
		case 5:
			return 0;
		case 6:
			return 0;
		case 7:
			return 0;
		case 8:
			return 0;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Shows the digit for rank and the cost label under ring 1 only while ring 1 is active and
	/// slot 1, 2 or 3 is selected. Example: health level 3 with slot 2 shows numberElement[3] 2.3
	/// units below the ring center and the cost 3.5 below it.
	/// </summary>
	void ApplyCurrentSkillRank (int rank) {
		
		if (activeSlot != -1 && activeElement == 1 && activeSlot < 4 && activeSlot > 0) {
			for (int i = 0; i < numberElement.Length; i++) {
				if (i == rank) {
					numberElement[i].position = mainElement[1].innerElement.position - new Vector3(0f,2.3f,0f);
					numberElement[i].renderer.enabled = true;
				} else {
					numberElement[i].renderer.enabled = false;
				}
			}

			textElementSkillPointCost.position = mainElement[1].innerElement.position - new Vector3(0f,3.5f,0f);
			textElementSkillPointCost.renderer.enabled = true;
		} else {
			foreach (Transform item in numberElement) {
				item.renderer.enabled = false;
			}

			textElementSkillPointCost.renderer.enabled = false;
		}
	}

	/// <summary>
	/// Writes the cost of the next level into the cost label and, on a select press, spends points
	/// on the skill under the selected slot. Example: 5 points, health level 2 and tierCost[2] = 3
	/// leave 2 points and health level 3.
	/// </summary>
	void BuyNextSkillRank () {
		
		if (activeSlot == -1) return;
		
		int points = playerProperties.currentValues.points;
		// Stays -1 for slots other than 1 to 3, which ends the method below.
		int level = -1;
		
		switch (activeSlot) {
		case 1:
			level = playerProperties.currentSkillPoints.damage.level;
			break;
		case 2:
			level = playerProperties.currentSkillPoints.health.level;
			break;
		case 3:
			level = playerProperties.currentSkillPoints.energy.level;
			break;
		}
		
		// A level at or past the last tier returns before the label is written, so the label keeps
		// whatever it last showed and no purchase is possible.
		if (level == -1 || level >= playerProperties.currentSkillPoints.tierCost.Length) return;

		skillPointCostTextMesh.text = "(" + playerProperties.currentSkillPoints.tierCost[level].ToString() + ")";

		// && binds tighter than ||, so either input counts only while the rings are settled.
		if (Input.GetButtonDown("Select") && enableButtons || Input.GetKeyDown(KeyCode.Return) && enableButtons) {

			// The cost is compared before subtracting, so points are not driven below zero by a
			// purchase.
			if (points >= playerProperties.currentSkillPoints.tierCost[level] && level < playerProperties.currentSkillPoints.tierCost.Length) {
				playerProperties.currentValues.points -= playerProperties.currentSkillPoints.tierCost[level];
				
				switch (activeSlot) {
				case 1:
					playerProperties.currentSkillPoints.damage.level++;
					playerProperties.AddPoints("Damage");
					PlaySoundFX(2, 0.5f, true);
					break;
				case 2:
					playerProperties.currentSkillPoints.health.level++;
					playerProperties.AddPoints("Health");
					PlaySoundFX(2, 0.5f, true);
					break;
				case 3:
					playerProperties.currentSkillPoints.energy.level++;
					playerProperties.AddPoints("Energy");
					PlaySoundFX(2, 0.5f, true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Places the skill icons on ring 1's slots once so they start in place, then clones two
	/// centered 24-point labels from the text template; ApplyCurrentSkillRank and BuyNextSkillRank
	/// position and fill the cost label.
	/// </summary>
	private void CreateSkillIcons () {

		for (int i = 0; i < skillIcons.Length; i++) {
			skillIcons[i].position = mainElement[1].slotElement[i].position;
		}

		textElementSkillPointCost = Instantiate(_textElement) as Transform;
		skillPointCostTextMesh = textElementSkillPointCost.GetComponent<TextMesh>();
		skillPointCostTextMesh.text = string.Empty;
		skillPointCostTextMesh.fontSize = 24;
		skillPointCostTextMesh.alignment = TextAlignment.Center;
		skillPointCostTextMesh.anchor = TextAnchor.MiddleCenter;

		textElementCurrentPoints = Instantiate(_textElement) as Transform;
		currentPointsTextMesh = textElementCurrentPoints.GetComponent<TextMesh>();
		currentPointsTextMesh.text = string.Empty;
		currentPointsTextMesh.fontSize = 24;
		currentPointsTextMesh.alignment = TextAlignment.Center;
		currentPointsTextMesh.anchor = TextAnchor.MiddleCenter;
	}

	/// <summary>
	/// Same start-up placement for ring 2, plus a larger 46-point label that ApplyMapIcons fills
	/// with the stat of the selected slot.
	/// </summary>
	private void CreateMapIcons () {
		
		for (int i = 0; i < mapIcons.Length; i++) {
			mapIcons[i].position = mainElement[2].slotElement[i].position;
		}

		textElementMap = Instantiate(_textElement) as Transform;
		textMeshMap = textElementMap.GetComponent<TextMesh>();
		textMeshMap.text = string.Empty;
		textMeshMap.fontSize = 46;
		textMeshMap.alignment = TextAlignment.Center;
		textMeshMap.anchor = TextAnchor.MiddleCenter;

		// ApplyMenuButtonIcons only repositions this icon, so enabling it here keeps it visible.
		buttonIcons[0].renderer.enabled = true;
	}

	/// <summary>
	/// Start-up placement of the menu icons on ring 3's slots.
	/// </summary>
	private void CreateMenuIcons () {
		
		for (int i = 0; i < menuIcons.Length; i++) {
			menuIcons[i].position = mainElement[3].slotElement[i].position;
		}
	}

	/// <summary>
	/// Same styling rules for ring 3, with actions on select: slot 1 quits the application and slot
	/// 0 reloads the scene at build index 0. These checks do not read enableButtons, so they react
	/// even while the rings are still turning.
	/// </summary>
	private void ApplyMenuIcons () {
		
		for (int i = 0; i < menuIcons.Length; i++) {
			menuIcons[i].position = mainElement[3].slotElement[i].position;
			if (menuDescriptions[i] != null) {
				menuDescriptions[i].position = mainElement[3].innerElement.position;
			}
			byte iconAlpha = 50;
			
			if (activeElement == 3) {
				
				if (activeSlot == 1) {
					// Quit Game
					if (Input.GetButtonDown("Select") || Input.GetKeyDown(KeyCode.Return)) {
						Application.Quit(); 
					}
				} else if (activeSlot == 0) {
					// Restart Game
					if (Input.GetButtonDown("Select") || Input.GetKeyDown(KeyCode.Return)) {
						Application.LoadLevel(0);
					}
				}

				if (activeSlot != -1) {
					textElement[3].renderer.enabled = false;
				} else {
					// activeElement is 3 inside this branch, so these lines address ring 3.
					textElement[activeElement].renderer.enabled = true;
					mainElement[activeElement].slotElement[i].renderer.material.color = new Color32(255,255,255,255);
					mainElement[activeElement].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,255);
					
					float scaleSpeed = Mathf.MoveTowards(mainElement[activeElement].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
					mainElement[activeElement].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					mainElement[activeElement].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					
					float iconScale = Mathf.MoveTowards(menuIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
					menuIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
				}
				
				if (i == activeSlot) {
					float lightPingPong = Mathf.Lerp(15, 255, Mathf.PingPong(Time.time*2f, 1.0f));
					menuIcons[i].renderer.material.color = new Color32(255,255,255,(byte)lightPingPong);
					
					if (menuDescriptions[i] != null) {
						menuDescriptions[i].renderer.material.color = new Color32(255,255,255,255);
					}
					
					mainElement[activeElement].slotElement[i].renderer.material.color = new Color32(255,255,255,255);
					mainElement[activeElement].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,255);
					
					float scaleSpeed = Mathf.MoveTowards(mainElement[activeElement].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
					mainElement[activeElement].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					mainElement[activeElement].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					
					float iconScale = Mathf.MoveTowards(menuIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
					menuIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
					
				} else {
					menuIcons[i].renderer.material.color = new Color32(255,255,255,iconAlpha);
					
					if (menuDescriptions[i] != null) {
						menuDescriptions[i].renderer.material.color = new Color32(255,255,255,0);
					}
					
					if (activeSlot != -1) {
						
						mainElement[activeElement].slotElement[i].renderer.material.color = new Color32(255,255,255,32);
						mainElement[activeElement].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,32);
						
						float scaleSpeed = Mathf.MoveTowards(mainElement[activeElement].slotElementSmall[i].localScale.x,0.3f, 0.5f*Time.deltaTime);
						mainElement[activeElement].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
						mainElement[activeElement].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
						
						float iconScale = Mathf.MoveTowards(menuIcons[i].localScale.x,0.15f,0.5f*Time.deltaTime);
						menuIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
					}
				}
				
			} else {
				
				menuIcons[i].renderer.material.color = new Color32(255,255,255,iconAlpha);
				if (menuDescriptions[i] != null) {
					menuDescriptions[i].renderer.material.color = new Color32(255,255,255,0);
				}
				
				float scaleSpeed = Mathf.MoveTowards(mainElement[3].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
				mainElement[3].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
				mainElement[3].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
				
				float iconScale = Mathf.MoveTowards(menuIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
				menuIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
			}
		}
	}

	/// <summary>
	/// Styling for ring 2 as on the other rings, plus the stat label for the selected slot and the
	/// select action that sets the camera controller's index to 10.
	/// </summary>
	private void ApplyMapIcons () {
		
		for (int i = 0; i < mapIcons.Length; i++) {
			mapIcons[i].position = mainElement[2].slotElement[i].position;
			if (mapDescriptions[i] != null) {
				mapDescriptions[i].position = mainElement[2].innerElement.position;
			}
			byte iconAlpha = 50;
			
			if (activeElement == 2) {
				
				if (activeSlot != -1) {
					textElement[2].renderer.enabled = false;
				} else {
					textElement[2].renderer.enabled = true;
					mainElement[2].slotElement[i].renderer.material.color = new Color32(255,255,255,255);
					mainElement[2].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,255);
					
					float scaleSpeed = Mathf.MoveTowards(mainElement[2].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
					mainElement[2].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					mainElement[2].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					
					float iconScale = Mathf.MoveTowards(mapIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
					mapIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);


					// Select with the rings settled and no slot held sets index 10, which stops
					// navigation in Update and hides the active ring's parts below.
					if (Input.GetButtonDown("Select") && enableButtons || Input.GetKeyDown(KeyCode.Return) && enableButtons) {
						cameraController.index = 10;
						PlaySoundFX(2, 0.5f, true);
					}

					// With no slot selected the stat label is hidden; it returns once a slot is
					// selected.
					textElementMap.renderer.enabled = false;
				}
				
				if (i == activeSlot) {
					float lightPingPong = Mathf.Lerp(15, 255, Mathf.PingPong(Time.time*2f, 1.0f));

					textElementMap.renderer.enabled = true;
					// Slot 0 shows fixed text, slot 1 the collected coin count over 500 and slot 2
					// the current area coordinates, each at its own height under the ring center.
					if (i == 0) {
						textMeshMap.text = "1 / 10"; // World Completion
						textElementMap.position = mainElement[activeElement].innerElement.position - new Vector3(0f,2.3f,0f);
					} else if (i == 1) {
						textMeshMap.text = gameStats.coinsCollected.ToString() + " / 500";
						textElementMap.position = mainElement[activeElement].innerElement.position - new Vector3(0f,2f,0f);
					} else if (i == 2) {
						textMeshMap.text = gameStats.currentAreaX.ToString() + " | " + gameStats.currentAreaY.ToString();
						textElementMap.position = mainElement[activeElement].innerElement.position - new Vector3(0f,1.5f,0f);
					}

					mapIcons[i].renderer.material.color = new Color32(255,255,255,(byte)lightPingPong);
					
					if (mapDescriptions[i] != null) {
						mapDescriptions[i].renderer.material.color = new Color32(255,255,255,255);
					}
					
					mainElement[2].slotElement[i].renderer.material.color = new Color32(255,255,255,255);
					mainElement[2].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,255);
					
					float scaleSpeed = Mathf.MoveTowards(mainElement[2].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
					mainElement[2].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					mainElement[2].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
					
					float iconScale = Mathf.MoveTowards(mapIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
					mapIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
					
				} else {
					mapIcons[i].renderer.material.color = new Color32(255,255,255,iconAlpha);
					
					if (mapDescriptions[i] != null) {
						mapDescriptions[i].renderer.material.color = new Color32(255,255,255,0);
					}
					
					if (activeSlot != -1) {
						
						mainElement[2].slotElement[i].renderer.material.color = new Color32(255,255,255,32);
						mainElement[2].slotElementSmall[i].renderer.material.color = new Color32(255,255,255,32);
						
						float scaleSpeed = Mathf.MoveTowards(mainElement[2].slotElementSmall[i].localScale.x,0.3f, 0.5f*Time.deltaTime);
						mainElement[2].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
						mainElement[2].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
						
						float iconScale = Mathf.MoveTowards(mapIcons[i].localScale.x,0.15f,0.5f*Time.deltaTime);
						mapIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);
					}
				}
				
			} else {
				
				mapIcons[i].renderer.material.color = new Color32(255,255,255,iconAlpha);
				if (mapDescriptions[i] != null) {
					mapDescriptions[i].renderer.material.color = new Color32(255,255,255,0);
				}
				
				float scaleSpeed = Mathf.MoveTowards(mainElement[2].slotElementSmall[i].localScale.x,0.4f, 0.5f*Time.deltaTime);
				mainElement[2].slotElementSmall[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
				mainElement[2].slotElement[i].localScale = new Vector3(scaleSpeed,scaleSpeed,scaleSpeed);
				
				float iconScale = Mathf.MoveTowards(mapIcons[i].localScale.x,0.2f,0.5f*Time.deltaTime);
				mapIcons[i].localScale = new Vector3(iconScale,iconScale,iconScale);

				textElementMap.renderer.enabled = false;
			}

			// Runs once per map icon but sets the same renderers on every pass. It acts on
			// whichever ring is active: with index 10 its parts, its label and all map icons and
			// descriptions are hidden; otherwise all are shown again, the label only while no slot
			// is selected.
			if (cameraController.index == 10) {
				mainElement[activeElement].outerElement.renderer.enabled = false;
				mainElement[activeElement].innerElement.renderer.enabled = false;
				textElement[activeElement].renderer.enabled = false;
				foreach (Transform item in mapIcons) {
					item.renderer.enabled = false;
				}
				foreach (Transform item in mapDescriptions) {
					if (item != null) {
						item.renderer.enabled = false;
					}
				}
				foreach (Transform item in mainElement[activeElement].innerElementSmall) {
					item.renderer.enabled = false;
				}
				foreach (Transform item in mainElement[activeElement].slotElement) {
					item.renderer.enabled = false;
				}
				foreach (Transform item in mainElement[activeElement].slotElementSmall) {
					item.renderer.enabled = false;
				}
			} else {
				mainElement[activeElement].outerElement.renderer.enabled = true;
				mainElement[activeElement].innerElement.renderer.enabled = true;
				if (activeSlot == -1) {
					textElement[activeElement].renderer.enabled = true;
				}
				foreach (Transform item in mapIcons) {
					item.renderer.enabled = true;
				}
				foreach (Transform item in mapDescriptions) {
					if (item != null) {
						item.renderer.enabled = true;
					}
				}
				foreach (Transform item in mainElement[activeElement].innerElementSmall) {
					item.renderer.enabled = true;
				}
				foreach (Transform item in mainElement[activeElement].slotElement) {
					item.renderer.enabled = true;
				}
				foreach (Transform item in mainElement[activeElement].slotElementSmall) {
					item.renderer.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Pins the button icons to fixed offsets from the HUD, fades icons 3 and 4 at the two ends of
	/// the ring range and swaps context icons for the map and skill rings.
	/// </summary>
	private void ApplyMenuButtonIcons () {

		// Subtracting a negative z puts the icons 1 unit further along z than the HUD; icon 0
		// lands at the HUD position plus (-19, -10.5, 1).
		buttonIcons[0].transform.position = gameobj.position - new Vector3(19,10.5f,-1);
		buttonIcons[3].transform.position = gameobj.position - new Vector3(-8,9.5f,-1);
		buttonIcons[4].transform.position = gameobj.position - new Vector3(8,9.5f,-1);
		buttonIcons[5].transform.position = gameobj.position - new Vector3(-20,11.5f,-1);

		// Icon 4 fades to alpha 0.1 on the last ring and icon 3 on ring 0, the same limits at
		// which NavigateInMenu stops stepping.
		if (activeElement == (mainElement.Length-1)) {
			buttonIcons[4].transform.renderer.material.color = new Color(1,1,1,0.1f);
		} else {
			buttonIcons[4].transform.renderer.material.color = new Color(1,1,1,0.4f);
		}
		
		if (activeElement == 0) {
			buttonIcons[3].transform.renderer.material.color = new Color(1,1,1,0.1f);
		} else {
			buttonIcons[3].transform.renderer.material.color = new Color(1,1,1,0.4f);
		}

		// On the map ring icon 1 shows below the ring until index 10 is set, then icon 6 takes its
		// place and icons 3 and 4 are hidden; they are enabled again only here, on ring 2 with
		// index not 10.
		if (activeElement == 2) {
			if(cameraController.index != 10) {
				buttonIcons[6].transform.renderer.enabled = false;
				buttonIcons[1].transform.position = mainElement[activeElement].innerElement.position - new Vector3(0f,9.5f,0f);
				buttonIcons[1].transform.renderer.enabled = true;
				buttonIcons[3].transform.renderer.enabled = true;
				buttonIcons[4].transform.renderer.enabled = true;
			} else if (cameraController.index == 10){
				buttonIcons[1].transform.renderer.enabled = false;
				buttonIcons[6].transform.position = mainElement[activeElement].innerElement.position - new Vector3(0f,9.5f,0f);
				buttonIcons[6].transform.renderer.enabled = true;
				buttonIcons[3].transform.renderer.enabled = false;
				buttonIcons[4].transform.renderer.enabled = false;
			}
		} else {
			buttonIcons[1].transform.renderer.enabled = false;
			buttonIcons[6].transform.renderer.enabled = false;
		}
		
		// Icon 2 shows under the skill ring only while a slot is selected.
		if (activeElement == 1) {
			if (activeSlot != -1) {
				buttonIcons[2].transform.position = mainElement[activeElement].innerElement.position - new Vector3(0f,9.5f,0f);
				buttonIcons[2].transform.renderer.enabled = true;
			} else {
				buttonIcons[2].transform.renderer.enabled = false;
			}
		} else {
			buttonIcons[2].transform.renderer.enabled = false;
		}
	}

	/// <summary>
	/// LeftButton moves to the next ring index and turns the target by +66.6 degrees, RightButton
	/// to the previous one by -66.6, each stopping at the ends of 0 to elements - 1.
	/// </summary>
	private void NavigateInMenu () {

		if (Input.GetButtonDown("LeftButton")) {
			if (activeElement < elements-1) {
				targetAngle += elementDistance;
				activeElement++;
			}
		} else if (Input.GetButtonDown("RightButton")) {
			if (activeElement > 0) {
				targetAngle -= elementDistance;
				activeElement--;
			}
		}

		// by number keys
		if (Input.GetKeyDown(KeyCode.Alpha1)) {
			activeElement = 3;
			targetAngle = 60;
		} else if (Input.GetKeyDown(KeyCode.Alpha2)) {
			activeElement = 2;
			targetAngle = 10;
		} else if (Input.GetKeyDown(KeyCode.Alpha3)) {
			activeElement = 1;
			targetAngle = -40;
		} else if (Input.GetKeyDown(KeyCode.Alpha4)) {
			activeElement = 0;
			targetAngle = -90;
		}
	}

	/// <summary>
	/// Places the indicator around the active ring in the direction of the raw axes, snaps it to
	/// fixed points on 3 and 2 slot rings, and rotates it so ApplyActiveSlot can read the slot back
	/// from its z rotation.
	/// </summary>
	private void ApplyIndicator () {

		Vector3 dir = new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0);
		// The cross of (x, y, 0) with right is (0, 0, -y), so after normalizing axis.z is -1 for
		// upward input, +1 for downward and 0 for purely sideways or no input; it restores the
		// sign that the unsigned angle below loses.
		Vector3 axis = Vector3.Cross(dir, Vector3.right).normalized;
		// This local hides the ring angle field; it is the unsigned angle from the right
		// direction, 0 to 180. Example: input (1, 1) gives 45 with axis.z -1.
		float angle = Vector2.Angle(dir, Vector3.right);
		// Rotation with 0 for straight up and positive toward the left: right gives -90, (1, 1)
		// gives -45, left gives 90.
		float angleZ = Mathf.Atan2(-dir.x, dir.y ) * Mathf.Rad2Deg;
		angleZ = Mathf.RoundToInt(angleZ);

		// On a 3 slot ring, while an arrow key is held, directions collapse to three points 120
		// degrees apart: upper diagonals snap to straight up, right and lower right to 30 degrees
		// below the horizontal with rotation -120, and left, down and lower left to 150 with
		// rotation 120. Input without an arrow key held is not snapped.
		if (mainElement[activeElement].slotElement.Length == 3)
		{
			if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.LeftArrow)){
						if ((angle == 45 && axis.z == -1) || (angle == 135 && axis.z == -1)) {
							angle = 90; 
							axis = new Vector3(0,0,-1);
							angleZ = 0;
						}
						if ((angle == 0 && axis.z == 0) || (angle == 45 && axis.z == 1)) {
							angle = 30; 
							axis = new Vector3(0,0,1);
							angleZ = -120;
						}
						if ((angle == 180 && axis.z == 0) || (angle == 90 && axis.z == 1) || (angle == 135 && axis.z == 1)) {
							angle = 150;
							axis = new Vector3(0,0,1);
							angleZ = 120;
						} 
					}
		}
		else if (mainElement[activeElement].slotElement.Length == 2)
		{
				// On a 2 slot ring every held direction except straight down snaps to straight up,
				// leaving two points: top and bottom.
				if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.LeftArrow)){
					if (	(angle == 45 && axis.z == -1) ||
							(angle == 135 && axis.z == -1) ||
							(angle == 0 && axis.z == 0) ||
							(angle == 180 && axis.z == 0)) {
						angle = 90; 
						axis = new Vector3(0,0,-1);
						angleZ = 0;
					}
					if (	(angle == 45 && axis.z == 1) || 
					    	(angle == 135 && axis.z == 1)) {
						angle = 90; 
						axis = new Vector3(0,0,-1);
						angleZ = 0;
					}
				}
		}
		
		
		// The y offset takes its sign from -axis.z: straight up (90, axis.z -1) gives +5.5 and
		// straight down (90, axis.z +1) gives -5.5 with indicatorRadius 5.5; the 30 degree snap
		// gives (4.76, -2.75).
		float indicatorX = indicatorRadius * Mathf.Cos(angle * Mathf.Deg2Rad);
		float indicatorY = indicatorRadius * Mathf.Sin((angle*-axis.z) * Mathf.Deg2Rad);
		indicatorElement.parent.position = new Vector3(mainElement[activeElement].innerElement.position.x+indicatorX, mainElement[activeElement].innerElement.position.y+indicatorY, 1);
		// The parent carries the rotation, and its z rotation is the value ApplyActiveSlot turns
		// into a slot index.
		indicatorElement.parent.eulerAngles = new Vector3(0, 0, angleZ);
		
		if (dir != Vector3.zero) {
			indicatorElement.renderer.enabled = true;
		} else {
			indicatorElement.renderer.enabled = false;
		}
	}

	/// <summary>
	/// Turns the indicator rotation into a slot index counted clockwise from the top: slot =
	/// round(slots - z / 360 * slots). Example on an 8 slot ring: rotation -90 reads back as 270
	/// from eulerAngles, giving 8 - 6 = 2.
	/// </summary>
	private void ApplyActiveSlot () {
		
		Vector3 dir = new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0);
		
		if (dir != Vector3.zero) {
			activeSlot = Mathf.RoundToInt(mainElement[activeElement].slots - (indicatorElement.parent.eulerAngles.z/360)*mainElement[activeElement].slots);
			// Straight up gives slots, and a read-back rotation just under 360 rounds there too;
			// both wrap to 0. On the 3 slot ring the snapped rotations 0, -120 and 120 give slots
			// 0, 1 and 2.
			if (activeSlot == mainElement[activeElement].slots) {
				activeSlot = 0;
			}
		} else {
			// No input means no selection, which the icon methods treat as -1.
			activeSlot = -1;
		}
	}

	// Sound
	private void PlaySoundFX (int clip, float volume, bool force) {

		// A forced clip replaces whatever is playing on the shared source; an unforced one plays
		// only when the source is idle and is otherwise dropped. In this class clip 0 marks slot
		// changes, 1 ring changes and 2 confirmations.
		if (force) {
			audioSource.audio.clip = audioClipArray.audioClip[clip];
			audioSource.audio.volume = volume;
			audioSource.audio.Play();
		} else {
			if (!audioSource.audio.isPlaying && !force) {
				audioSource.audio.clip = audioClipArray.audioClip[clip];
				audioSource.audio.volume = volume;
				audioSource.audio.Play();
			}
		}
	}

	/// <summary>
	/// Plays clip 0 at full volume whenever activeSlot differs from last frame, including a return
	/// to -1; being unforced, it is dropped while another clip plays.
	/// </summary>
	private void SlotTest () {		
		int slot = activeSlot;
		if (lastActiveSlot != slot) {
			lastActiveSlot = activeSlot;
			PlaySoundFX(0, 1f, false);
		}
	}
	
	/// <summary>
	/// Plays clip 1 at volume 0.35, forced, whenever the active ring changes.
	/// </summary>
	private void ElementTest () {		
		int element = activeElement;
		if (lastActiveElement != element) {
			lastActiveElement = element;
			PlaySoundFX(1, 0.35f, true);
		}
	}

	private float[] offsetValue;
	private float aspectRatio;
	
	private void InitAspectRatio () {
		aspectRatio = 1.777778f; // 16 / 9
	}
}
