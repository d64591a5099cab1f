/*
 * Runs the player's sixteen-slot inventory: it draws the inventory with IMGUI windows, lets the
 * player move items between slots and pick one with a right click, and shows a stat comparison for
 * the slot under the cursor. Left clicks in the GUI callback only record slots in fields (mousei,
 * lastSelectedSlot, selectedSlot, editItem). ApplyPlayerInventory, called each frame from
 * PlayerMain.Update, acts on them afterwards. Hover works the same way: ApplyPlayerInventory finds
 * the slot under the mouse and fills the display fields that ItemInfoWindow later prints.
 * SaveValues and LoadValues copy slot entries between currentInventory and savedInventory.
 */
using UnityEngine;

public class PlayerInventory : MonoBehaviour 
{
    /// <summary>
    /// Screen-space rectangles for hit testing the sixteen slots against Input.mousePosition;
    /// CurrentInventorySlot rebuilds them from the current screen size on every call.
    /// </summary>
    private Rect[] inventorySlotRects = new Rect[16];
    /// <summary>
    /// Live slots the player uses. InitPlayerInventory fills only savedInventory, so entries here
    /// can stay null until an item is added or loaded, which is why the slot code tests for null.
    /// </summary>
    public Inventory currentInventory = new Inventory();
    /// <summary>
    /// Snapshot written by SaveValues and read back by LoadValues.
    /// </summary>
    public Inventory savedInventory = new Inventory();
    
    public bool showInventory;
    int count;
    
    /// <summary>
    /// Nothing in this class sets it true; when it is true, the next ApplyPlayerInventory re-checks
    /// the selected item once and clears it.
    /// </summary>
    public bool checkSelectedItem;
        
    public GUISkin inventorySkin;
    private Rect inventoryWindowRect;
	private Rect itemInfoWindowRect;
	
	private bool createInventory;
    
	/// <summary>
	/// Result of OnMouseOver from the last ApplyPlayerInventory; ApplyPlayerInventoryGUI uses it to
	/// decide whether to draw the info window.
	/// </summary>
	private bool onMouseOver;
    /// <summary>
    /// Raised by the second left click in InventoryWindow; the next ApplyPlayerInventory acts on
    /// the chosen pair and lowers it.
    /// </summary>
    private bool editItem;
    
    /// <summary>
    /// Click counter for moving items: 0 means no source slot is chosen yet, 1 means
    /// lastSelectedSlot holds the source and the next left click picks the target.
    /// </summary>
    private int mousei;
    private int lastSelectedSlot;
    private int selectedSlot;
    /// <summary>
    /// Slot under the cursor as found by CurrentInventorySlot; ItemInfoWindow reads it to pick the
    /// Equipment or Weapon rows.
    /// </summary>
    private int activeInventorySlot;
    
    /// <summary>
    /// Display copies of the hovered item's stats, filled by CompareItems and printed by
    /// ItemInfoWindow; power holds the item's jumpPower.
    /// </summary>
    private float speed;
    private float power;
    private float damage;
    private int price;
    
    /// <summary>
    /// Hovered item's value minus the player's current value: positive is drawn green with a plus
    /// sign, negative red, zero white.
    /// </summary>
    private float speedComparison;
    private float powerComparison;
    private float damageComparison;

    // Stuff for the inventory GUI.
    private string name = string.Empty;
    private string type = string.Empty;
    public GUIStyle guiStyle;
    /// <summary>
    /// Top-left corner of each slot button inside the inventory area, in GUI pixels with y pointing
    /// down. The slots form two 4 by 2 blocks, slots 0 to 7 on the left and 8 to 15 on the right,
    /// and each button is 50 by 50. The same index is used for the item array and for
    /// inventorySlotRects.
    /// </summary>
    Vector2[] buttonPositions =
    {
        new Vector2(0, 0),
        new Vector2(50, 0),
        new Vector2(100, 0),
        new Vector2(150, 0),
        
        new Vector2(0, 50),
        new Vector2(50, 50),
        new Vector2(100, 50),
        new Vector2(150, 50),
        
        new Vector2(200, 0),
        new Vector2(250, 0),
        new Vector2(300, 0),
        new Vector2(350, 0),
        
        new Vector2(200, 50),
        new Vector2(250, 50),
        new Vector2(300, 50),
        new Vector2(350, 50)      
    };
    
    /// <summary>
    /// Fallback backgrounds for ItemIcons: index 0 for the normal state and index 1 for hover, so
    /// the array needs at least two entries once any slot lacks its own icon.
    /// </summary>
    public Texture2D[] iconArray;
    
    public void InitPlayerInventory( ) 
    {
        // Only the saved copy is filled with new Items here; currentInventory keeps whatever it
        // already holds.
        savedInventory.CreateEmpty( );
    }
    
    public void ApplyPlayerInventory(PlayerProperties playerProperties, PlayerController playerController, PlayerGameplay playerGameplay) 
    {
        ShowInventory( );
        
        
        if(checkSelectedItem == true) 
        {
            // When energy management reports false or nothing is selected, the controller values
            // are reloaded; otherwise CheckCurrentItem applies the selected equipment's stats
            // again.
            if(playerProperties.EnergyManagement( ) == false || currentInventory.selectedItem == null) 
            {
                playerController.PlayerControllerLoadValues(playerController.gameObject, false, true);
            }
            else 
            {
                CheckCurrentItem(playerProperties, playerController);
            }
            
            // Cleared so the check runs once per request.
            checkSelectedItem = false;
        }
        
        if(editItem == true) 
        {
            // The GUI callback only records the two slots picked by left clicks, and the exchange
            // happens here during the update.
            DralaRio.Base.Base.SwapValues(ref currentInventory.item[lastSelectedSlot], ref currentInventory.item[selectedSlot]);
            editItem = false;
        }
        
        
        // True only when the cursor lies in a slot rect whose entry is non-null.
        onMouseOver = OnMouseOver( );
        if(onMouseOver == true) 
        {
            activeInventorySlot = CurrentInventorySlot( );
            // Refreshes the fields ItemInfoWindow prints, so the info window shows the values
            // found in this update.
            CompareItems(playerProperties, playerController, activeInventorySlot);
        }
    }
    
    public void ApplyPlayerInventoryGUI(PlayerProperties playerProperties, PlayerController playerController) 
    {
        // Sets the skin for every GUI call that follows in this pass.
        GUI.skin = inventorySkin;
        
        if(showInventory == true) 
        {
            // Rebuilt on every call so the window stays anchored to the right of screen centre: on
            // a 1920 by 1080 screen it sits at x 1060, y 340, size 400 by 400. The next call
            // overwrites the Rect that GUI.Window returns.
            inventoryWindowRect = new Rect(Screen.width / 2 + 100, Screen.height / 2 - 200, 400, 400);
    	    inventoryWindowRect = GUI.Window(0, inventoryWindowRect, InventoryWindow, "Inventory Window");
    	    
    	    if(onMouseOver == true) 
    	    {
    	        // Placed to the left of the inventory window: on a 1920 by 1080 screen it sits at
    	        // x 860, y 340, size 200 by 200. Window id 3 keeps it apart from the inventory
    	        // window's id 0.
    	        itemInfoWindowRect = new Rect(Screen.width / 2 - 100, Screen.height / 2 - 200, 200, 200);
    	        itemInfoWindowRect = GUI.Window(3, itemInfoWindowRect, ItemInfoWindow, "Item Info Window");  
    	    }
	    }
	    
	    SelectedItemsGUI( );
    }
    
    /// <summary>
    /// Places the item in the first slot that is null or holds an Item of type None, then stops, so
    /// one call fills at most one slot. When all sixteen slots are occupied, the loop ends without
    /// storing the item and logs nothing.
    /// </summary>
    public void AddItemToInventory(Item item) 
    {
        for(int i = 0; i < currentInventory.item.Length; i++) 
        {
            if(currentInventory.item[i] == null || currentInventory.item[i].type == ItemType.None) 
            {
                currentInventory.item[i] = item;
                Debug.Log("AddItemToInventory(): Added item: " + item.name);
                break;
            }
        }
    }
    
    
    /// <summary>
    /// Overwrites the controller's current speed, jumpPower and gravity with the item's values.
    /// These replace the old values rather than adding to them, so the item applied last decides
    /// them.
    /// </summary>
    public void ApplyItemAttributes(Item.Equipment item, PlayerController playerController) 
    {
        playerController.playerControllerCurrentValues.speed = item.speed;
        playerController.playerControllerCurrentValues.jumpPower = item.jumpPower;
        playerController.playerControllerCurrentValues.gravity = item.gravity;        
        
        Debug.Log("PlayerInventory: ApplyItemAttributes(): ");
    }    
    
    public void ApplyPowerUpAttributes(Item item ) 
    {
    }
    
    /// <summary>
    /// Clamps only from above: health and energy over their maximum are cut down to it, and lower
    /// values are left as they are. Example: health 12 with maxHealth 10 becomes 10.
    /// </summary>
    public void ApplyAttributeLimit(PlayerProperties playerProperties) 
    {   
        if(playerProperties.currentValues.health > playerProperties.currentValues.maxHealth) 
        {
            playerProperties.currentValues.health = playerProperties.currentValues.maxHealth;
        }
        
        if(playerProperties.currentValues.energy > playerProperties.currentValues.maxEnergy) 
        {
            playerProperties.currentValues.energy = playerProperties.currentValues.maxEnergy;
        }
        
        Debug.Log("ApplyAttributeLimit():  Health: " + playerProperties.currentValues.health + " Energy: " + playerProperties.currentValues.energy);
    }
    
    public void ShowInventory() 
    {
    
    }
    
    /// <summary>
    /// Callback for GUI.Window id 0; draws one button per slot and handles left clicks for moving
    /// items and right clicks for selecting them.
    /// </summary>
    void InventoryWindow(int windowID) 
    {
        // Slot buttons are laid out inside this 400 by 250 area, which starts 50 pixels below the
        // window's top, and buttonPositions are relative to it.
        GUILayout.BeginArea(new Rect(0, 50, 400, 250));
        for(int i = 0; i < currentInventory.item.Length; ++i ) 
        {
            string label = string.Empty;
            
            // An Item of type None counts as empty, the same rule AddItemToInventory uses to find
            // a free slot.
            if(currentInventory.item[i] != null && currentInventory.item[i].type != ItemType.None) 
            {
                label = currentInventory.item[i].name;
            }
            else label = "Empty Slot";
            
            // Must run before this slot's Button call because all sixteen buttons share one
            // guiStyle object.
            ItemIcons(i);
            
            if(GUI.Button(new Rect(buttonPositions[i].x, buttonPositions[i].y, 50, 50), label, guiStyle)) 
            {   
                // GUI.Button reports the click, and the mouse-button test picks left-click or
                // right-click handling.
                if(Input.GetMouseButtonUp(0)) 
                {
                    // Two-step move: the first left click on a non-null slot stores it as the
                    // source, and the second left click on any slot stores the target. Example:
                    // clicking slot 2 and then slot 9 makes the next ApplyPlayerInventory pass
                    // slots 2 and 9 to SwapValues.
                    if(mousei == 0) 
                    {
                        // An Item object of type None passes this test; only a null slot cannot
                        // start a move.
                        if(currentInventory.item[i] != null) 
                        {
                            lastSelectedSlot = i;
                            mousei++;
                        }
                    }
                    else if(mousei == 1) 
                    {
                        // The target may be null or the same slot as the source.
                        selectedSlot = i;
                        editItem = true;
                        mousei = 0;
                    }
                }
                
                // A right click selects the item and applies it at once, without waiting for the
                // next update.
                if(Input.GetMouseButtonUp(1) && currentInventory.item[i] != null) 
                {
                    
                    if(currentInventory.item[i] is Item.Equipment) 
                    {
                        // The controller is looked up on this GameObject at click time.
                        PlayerController pControl = gameObject.GetComponent<PlayerController>();
                        Item.Equipment equipment = (Item.Equipment)currentInventory.item[i];
                        
                        currentInventory.selectedItem = equipment;
                        ApplyItemAttributes(equipment, pControl);
                    }
                    else if(currentInventory.item[i] is Item.Weapon) 
                    {
                        PlayerProperties pProp = gameObject.GetComponent<PlayerProperties>();
                        PlayerGameplay pGameplay = gameObject.GetComponent<PlayerGameplay>();
                        Item.Weapon weapon = (Item.Weapon)currentInventory.item[i];
                        
                        currentInventory.selectedItem = weapon;
                        // Weapon stats go to the gameplay component as the projectile's speed,
                        // damage, gravity, gravity flag and model.
                        pGameplay.SetProjectileProperties(weapon.speed, weapon.damage, weapon.gravity, weapon.useGravity, weapon.projectileModel);
                    }
                }   
            }            
        }
        GUILayout.EndArea( );
    }
    
    /// <summary>
    /// Callback for GUI.Window id 3. It draws only from the fields that CompareItems filled during
    /// the last update. Example: an item speed of 8 against a controller speed of 6 gives
    /// speedComparison 2 and the green label Speed: 8 ( +2 ); a negative difference prints its own
    /// minus sign.
    /// </summary>
    void ItemInfoWindow(int windowID) 
    {
        int i = activeInventorySlot;
        if(currentInventory.item[i] != null) 
        {
            if(currentInventory.item[i] is Item.Equipment) 
            {
                if(speedComparison > 0) 
                {
                    GUI.contentColor = Color.green;
                    GUI.Label(new Rect(5, 75, 125, 25), "Speed: " + speed + " ( +" + speedComparison + " )");
                }
                else if(speedComparison < 0) 
                {
                    GUI.contentColor = Color.red;
                    GUI.Label(new Rect(5, 75, 125, 25), "Speed: " + speed + " ( " + speedComparison + " ) ");
                }
                else 
                {
                    GUI.contentColor = Color.white;
                    GUI.Label(new Rect(5, 75, 125, 25), "Speed: " + speed);
                }
                
                if(powerComparison > 0) 
                {
                    GUI.contentColor = Color.green;
                    GUI.Label(new Rect(5, 100, 125, 25), "Power: " + power + " ( +" + powerComparison + " )");
                }
                else if(powerComparison < 0) 
                {
                    GUI.contentColor = Color.red;
                    GUI.Label(new Rect(5, 100, 125, 25), "Power: " + power + " ( " + powerComparison + " ) ");
                }
                else 
                {
                    GUI.contentColor = Color.white;
                    GUI.Label(new Rect(5, 100, 125, 25), "Power: " + power);
                }
                
            }
            else if(currentInventory.item[i] is Item.Weapon) 
            {
                if(damageComparison > 0) 
                {
                    GUI.contentColor = Color.green;
                    GUI.Label(new Rect(5, 75, 125, 25), "Damage: " + damage + " ( +" + damageComparison + " )");
                }
                else if(damageComparison < 0) 
                {
                    GUI.contentColor = Color.red;
                    GUI.Label(new Rect(5, 75, 125, 25), "Damage: " + damage + " ( " + damageComparison + " ) ");
                }
                else 
                {
                    GUI.contentColor = Color.white;
                    GUI.Label(new Rect(5, 75, 125, 25), "Damage: " + damage);
                }
            }
            
            // Colour is reset so the shared rows are not tinted by the last stat row.
            GUI.contentColor = Color.white;
            GUI.Label(new Rect(5, 25, 125, 25), "Name: " + name);
            GUI.Label(new Rect(5, 50, 125, 25), "Type: " + type);
            GUI.contentColor = Color.white;
            GUI.Label(new Rect(5, 125, 125, 25), "Price: " + price);
        }
    }
    
    /// <summary>
    /// Copies the hovered slot's name, type, stats and price into the display fields and computes
    /// the differences from the player's current values. Items that are neither Equipment nor
    /// Weapon change nothing, so the fields keep their previous contents.
    /// </summary>
    void CompareItems(PlayerProperties playerProperties, PlayerController playerController, int i) 
    {   
        if(currentInventory.item[i] is Item.Equipment) 
        {
            Item.Equipment equipment = (Item.Equipment)currentInventory.item[i];
                        
            this.name = equipment.name;
            this.type = equipment.type.ToString( );
            
            this.speed = equipment.speed;
            this.power = equipment.jumpPower;
            
            this.price = equipment.price;
            
            speedComparison = CompareStats(equipment, "Speed", playerController);
            powerComparison = CompareStats(equipment, "Power", playerController);
        }
        else if(currentInventory.item[i] is Item.Weapon) 
        {
            Item.Weapon weapon = (Item.Weapon)currentInventory.item[i];
            
            this.name = weapon.name;
            this.type = weapon.type.ToString( );
            
            this.damage = weapon.damage;
            this.price = weapon.price;
            damageComparison = CompareStats(weapon, playerProperties); 
        }
    }
    
    /// <summary>
    /// Returns the item value minus the controller's current value for Speed or for Power, which
    /// uses jumpPower; any other string returns 0.
    /// </summary>
    float CompareStats(Item.Equipment item, string type, PlayerController playerController) 
    {
        switch(type) 
        {
            case "Speed":
                return item.speed - playerController.playerControllerCurrentValues.speed;
            case "Power":
                return item.jumpPower - playerController.playerControllerCurrentValues.jumpPower;
        }
        
        return 0f;
    }
    
    /// <summary>
    /// Item damage minus the player's current damage; for example, weapon damage 3 against player
    /// damage 1 gives 2.
    /// </summary>
    float CompareStats(Item.Weapon item, PlayerProperties playerProperties) 
    {
        return item.damage - playerProperties.currentValues.damage;
    }
     
    /// <summary>
    /// Applies stats again only when the selected item is Equipment; a selected Weapon or other
    /// item leaves the controller unchanged.
    /// </summary>
    public void CheckCurrentItem(PlayerProperties playerProperties, PlayerController playerController) 
    {
        if(currentInventory.selectedItem is Item.Equipment) 
        {
            Item.Equipment item = (Item.Equipment)currentInventory.selectedItem;
            ApplyItemAttributes(item, playerController);
        }
    }
    
    /// <summary>
    /// Reports the selected item's kind as a word. The base Item test comes last so the specific
    /// kinds are matched first, and a null selectedItem fails every is test and yields an empty
    /// string.
    /// </summary>
    public string CheckCurrentSelectedItem() 
    {
        if(currentInventory.selectedItem is Item.Equipment) 
        {
            return "Equipment";
        }
        else if(currentInventory.selectedItem is Item.Weapon) 
        {
            return "Weapon";
        }
        else if(currentInventory.selectedItem is Item.Pack) 
        {
            return "Pack";
        }
        else if(currentInventory.selectedItem is Item) 
        {
            return "Item";
        }
        
        return string.Empty;
    }
    
    public void SelectedItemsGUI() 
    {
    }
    
    /// <summary>
    /// Returns the index of the slot rect that contains the mouse, or -1 when none does. Rects use
    /// screen coordinates with y pointing up, as Input.mousePosition does, so the row at
    /// Screen.height - 200 is above the row at Screen.height - 250. Example: on an 800 by 600
    /// screen, slot 0 spans x 500 to 550 and y 400 to 450.
    /// </summary>
    int CurrentInventorySlot() 
    {
        int playerInventoryIndex = -1;
        
        // Calculate slot rect width & length.
        inventorySlotRects[0] = new Rect(Screen.width / 2 + 100, Screen.height - 200, 50, 50);
        inventorySlotRects[1] = new Rect(Screen.width / 2 + 150, Screen.height - 200, 50, 50);
        inventorySlotRects[2] = new Rect(Screen.width / 2 + 200, Screen.height - 200, 50, 50);
        inventorySlotRects[3] = new Rect(Screen.width / 2 + 250, Screen.height - 200, 50, 50);
        
        inventorySlotRects[4] = new Rect(Screen.width / 2 + 100, Screen.height - 250, 50, 50);
        inventorySlotRects[5] = new Rect(Screen.width / 2 + 150, Screen.height - 250, 50, 50);
        inventorySlotRects[6] = new Rect(Screen.width / 2 + 200, Screen.height - 250, 50, 50);
        inventorySlotRects[7] = new Rect(Screen.width / 2 + 250, Screen.height - 250, 50, 50);
        
        inventorySlotRects[8] = new Rect(Screen.width / 2 + 300, Screen.height - 200, 50, 50);
        inventorySlotRects[9] = new Rect(Screen.width / 2 + 350, Screen.height - 200, 50, 50);
        inventorySlotRects[10] = new Rect(Screen.width / 2 + 400, Screen.height - 200, 50, 50);
        inventorySlotRects[11] = new Rect(Screen.width / 2 + 450, Screen.height - 200, 50, 50);
        
        inventorySlotRects[12] = new Rect(Screen.width / 2 + 300, Screen.height - 250, 50, 50);
        inventorySlotRects[13] = new Rect(Screen.width / 2 + 350, Screen.height - 250, 50, 50);
        inventorySlotRects[14] = new Rect(Screen.width / 2 + 400, Screen.height - 250, 50, 50);
        inventorySlotRects[15] = new Rect(Screen.width / 2 + 450, Screen.height - 250, 50, 50);
        
        for(int i = 0; i < inventorySlotRects.Length; i++) 
        {
            if(inventorySlotRects[i].Contains(Input.mousePosition) == true) 
            {
                playerInventoryIndex = i;
            } 
        } 
        return playerInventoryIndex;  
    }
    
    bool OnMouseOver( ) 
    {
        // Calls CurrentInventorySlot twice; the index check keeps -1 from reaching the array, and
        // an Item of type None still counts as something to hover.
        if(CurrentInventorySlot( ) >= 0 && currentInventory.item[CurrentInventorySlot( )] != null) 
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Sets the shared guiStyle's normal and hover backgrounds for slot i: the item's icon and
    /// iconActive when present, otherwise iconArray[0] and iconArray[1].
    /// </summary>
    void ItemIcons(int i) 
    {   
        if(currentInventory.item[i] != null && currentInventory.item[i].icon != null) 
        {
            guiStyle.normal.background = currentInventory.item[i].icon;
        }
        else if(currentInventory.item[i] == null || currentInventory.item[i].icon == null) 
        {
            guiStyle.normal.background = iconArray[0];
        }
        
        if(currentInventory.item[i] != null && currentInventory.item[i].iconActive != null) 
        {
            guiStyle.hover.background = currentInventory.item[i].iconActive;
        }
        else if(currentInventory.item[i] == null || currentInventory.item[i].iconActive == null) 
        {
            guiStyle.hover.background = iconArray[1];
        }
    }
    
    /// <summary>
    /// Copies each non-null current slot into the saved inventory at the same index; a null current
    /// slot leaves the earlier saved entry in place. The log reads the saved entry's members, so
    /// that entry must be non-null, which CreateEmpty in InitPlayerInventory provides.
    /// </summary>
    public void SaveValues() 
    {
        for(int i = 0; i < currentInventory.item.Length; i++) 
        {
            if(currentInventory.item[i] != null) 
            {
                savedInventory.item[i] = currentInventory.item[i];
            }

            Debug.Log("PlayerInventory: SaveValues() " +
                    "\nClass: " + savedInventory.item[i].ToString( ) + 
                    "\nType: " + savedInventory.item[i].type + 
                    "\nItem: " + savedInventory.item[i].name + 
                    "\nPrice: " + savedInventory.item[i].price);
        }
    }

    /// <summary>
    /// Reverse of SaveValues: non-null saved slots overwrite the current ones, and null saved slots
    /// leave the current entry in place. The log reads the current slot's members, so that slot
    /// needs to be non-null when this runs.
    /// </summary>
    public void LoadValues() 
    {    
        for(int i = 0; i < savedInventory.item.Length; i++) 
        {
            if(savedInventory.item[i] != null) 
            {
                currentInventory.item[i] = savedInventory.item[i];    
            }

            Debug.Log("PlayerInventory: LoadValues() " + 
                      "\nClass: " + currentInventory.item[i].ToString( ) + 
                      "\nType: " + currentInventory.item[i].type + 
                      "\nItem: " + currentInventory.item[i].name + 
                      "\nPrice: " + currentInventory.item[i].price);

        }
    }
}
