using UnityEngine;

/// <summary>
/// Base of the nested Pack, Weapon, Equipment and PowerUp types. No constructor sets description,
/// so it stays null until assigned.
/// </summary>
public class Item
{
	public ItemType type;
	public string name;
	public int price;
	public string description;
	public Texture2D icon, iconActive;

	// Default Constructor
	public Item()
	{
		// The defaults give a placeholder item with type None, price 0 and no icons.
		type 		= ItemType.None;
		name 		= "Unnamed Item";
		price 		= 0;
		icon 		= null;
		iconActive 	= null;
	}
	
	// Sets properties to passed parameters
	public Item (ItemType type, string name, int price, Texture2D icon, Texture2D iconActive)
	{
		this.type 		= type;
		this.name 		= name;
		this.price 		= price;
		this.icon 		= icon;
		this.iconActive = iconActive;
	}

#region Sub Classes
	// Pack class that inherits Item class and has Health and Energy properties.
	public class Pack : Item
	{
		public int health;
		public int energy;

		// Sets properties to default
		public Pack(ItemType type, string name, int price, Texture2D icon, Texture2D iconActive) : base(type, name, price, icon, iconActive)
		{
			health 	= 0;
			energy 	= 0;
		}

		// Sets properties to passed parameters
		public Pack(ItemType type, string name, int price, Texture2D icon, Texture2D iconActive, int health, int energy) : base(type, name, price, icon, iconActive)
		{
			this.health 	= health;
			this.energy 	= energy;
		}
	}

	// Weapon class that inherits Item class and has weapon specific properties.
	public class Weapon : Item
	{
		public int 			damage;
		public float 		speed;
		public float 		gravity;
		public bool 		useGravity;
		/// <summary>
		/// May be null, which the short constructor leaves it as.
		/// </summary>
		public GameObject 	projectileModel;

		// Sets properties to default
		public Weapon(ItemType type, string name, int price, Texture2D icon, Texture2D iconActive) : base(type, name, price, icon, iconActive)
		{
			damage 			= 0;
			speed 			= 0.0f;
			gravity 		= 0.0f;
			useGravity 		= false;
			projectileModel = null;
		}

		// Sets properties to passed parameters
		public Weapon(ItemType type, string name, int price, Texture2D icon, Texture2D iconActive, 
			int damage, float speed, float gravity, bool useGravity, GameObject projectileModel) : base(type, name, price, icon, iconActive)
		{
			// Values are stored as given, with no range checks.
			this.damage 			= damage;
			this.speed 				= speed;
			this.gravity 			= gravity;
			this.useGravity 		= useGravity;
			this.projectileModel 	= projectileModel;
		}
	}

	// Equipment class that inherits Item class and has equipment specific properties.
	public class Equipment : Item
	{
		public int 		armorRating;
		public float 	jumpPower;
		public float 	additionalForce;
		public float 	speed;
		public float 	gravity;
		public int 		drainEnergy;

		// Sets properties to default
		public Equipment(ItemType type, string name, int price, Texture2D icon, Texture2D iconActive) : base(type, name, price, icon, iconActive)
		{
			armorRating 	= 0;
			jumpPower 		= 0.0f;
			additionalForce	= 0.0f;
			speed 			= 0.0f;
			gravity 		= 0.0f;
			drainEnergy 	= 0;
		}

		/// <summary>
		/// Sets properties to passed parameters.
		/// </summary>
		public Equipment(ItemType type, string name, int price, Texture2D icon, Texture2D iconActive, 
			int armorRating, float jumpPower, float additionalForce, float speed, float gravity, int drainEnergy) : base(type, name, price, icon, iconActive)
		{
			this.armorRating 		= armorRating;
			this.jumpPower 			= jumpPower;
			this.additionalForce 	= additionalForce;
			this.speed 				= speed;
			this.gravity 			= gravity;
			this.drainEnergy 		= drainEnergy;
		}
	}

	/// <summary>
	/// Has no constructor, so it gets Item's defaults: type None, name "Unnamed Item", and both
	/// flags false.
	/// </summary>
	public class PowerUp : Item
	{
		public bool stoneFist;
		public bool waterBreathing;
	}

#endregion
}
