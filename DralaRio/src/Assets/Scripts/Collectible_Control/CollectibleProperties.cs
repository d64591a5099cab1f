/*
 * Holds a pickup's inspector settings and turns them into an effect on the player when
 * ApplyCollectible is called with the player, inventory, message and stats components. The item
 * type picks which fields are read and the rest are ignored; a type with no case does nothing.
 */
using UnityEngine;

public class CollectibleProperties : MonoBehaviour {

    public ItemType itemType;
    public string _name;
    public float speed;
    public float jumpPower;
    public float gravity;
    public float additionalforce;
    public int health;
    public int energy;
    public int damage;
    public int armor;
    public int _value;
    public int drainEnergy;
    public GameObject model;
    public Texture2D icon;
    public Texture2D iconActive;

    public void ApplyCollectible(PlayerProperties playerProperties, PlayerController playerController, PlayerInventory playerInventory, MessageSystem messageSystem, GameStats gameStats) {
		
		ItemDatabase itemDatabase = gameObject.GetComponent<ItemDatabase>();
		
        switch (itemType) {
            case ItemType.Point:
                // _value is the price, so a coin with _value 5 adds 5 points.
                Item.Pack coinPack = new Item.Pack(itemType, _name, _value, icon, iconActive);
                playerProperties.currentValues.points += coinPack.price;
				
				gameStats.CoinCollected();
				
                break;
            case ItemType.HealthPack:
                Item.Pack healthPack = new Item.Pack(itemType, _name, _value, icon, iconActive, health, 0);
                playerProperties.currentValues.health += healthPack.health;
                // Called after each stat change, so it runs on the updated value.
                playerProperties.ApplyAttributeLimit();
                messageSystem.SendMessage(2.5f, "Health Pack: +" + healthPack.health);
                break;
            case ItemType.IncreaseHealth:
                Item.Pack increaseHealth = new Item.Pack(itemType, _name, _value, icon, iconActive, health, 0);
                playerProperties.currentValues.maxHealth += increaseHealth.health;
                playerProperties.ApplyAttributeLimit();
                break;
            case ItemType.EnergyPack:
                Item.Pack energyPack = new Item.Pack(itemType, _name, _value, icon, iconActive, 0, energy);
				
				// EnergyManagement is consulted before the energy is added. When it returns false,
				// the inventory is told to recheck its selected item.
				if (!playerProperties.EnergyManagement()) {
					
					playerInventory.checkSelectedItem = true;
				}
				
                playerProperties.currentValues.energy += energyPack.energy;
                playerProperties.ApplyAttributeLimit();
                break;
            case ItemType.IncreaseEnergy:
                Item.Pack increaseEnergy = new Item.Pack(itemType, _name, _value, icon, iconActive, 0, energy);
                playerProperties.currentValues.maxEnergy += increaseEnergy.energy;
                playerProperties.ApplyAttributeLimit();
                break;
            case ItemType.Equipment:
                // Built from the movement fields jumpPower, additionalforce, speed, gravity and
                // drainEnergy, then handed to the inventory.
                Item.Equipment equipment = new Item.Equipment(itemType, _name, _value, icon, iconActive ,0, jumpPower, additionalforce, speed, gravity, drainEnergy);
				
                playerInventory.AddItemToInventory(equipment);

                break;
            case ItemType.Weapon:
                // Weapons are built from damage, speed, gravity and model before being added.
                Item.Weapon weapon = new Item.Weapon(itemType, _name, _value, icon, iconActive, damage, speed, gravity, true, model);
				
                playerInventory.AddItemToInventory(weapon);

                break;
			case ItemType.Trophy:
				// The trophy's _value is passed on to the stats.
				gameStats.TrophyCollected(_value);
				break;
        }
    }
}
