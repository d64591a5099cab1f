/// <summary>
/// Trigger activator codes run from 0 to 10, with Always as the highest.
/// </summary>
public enum TriggerActivate {
	None = 0,
	Player = 1,
	DynamicObject = 2,
	Projectile = 3,
	Button = 4,
	Enemy = 5,
	Explosive = 6,
	Trigger = 7,
	Event = 8,
	PowerUp = 9,
	Always = 10
}
