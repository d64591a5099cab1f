/// <summary>
/// Item categories numbered upward from 1; inserting a member renumbers every later one.
/// </summary>
public enum ItemType {
	None = 0,
	Item = 1,
	Weapon,
	Boost,
	Point,
	PowerUp,
	IncreaseHealth,
	NewItem,
	HealthPack,
	EnergyPack,
	Weapon_2_0,
	Armor_2_0,
	IncreaseEnergy,
	Equipment,
	Trophy
}
