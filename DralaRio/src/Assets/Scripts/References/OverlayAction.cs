/// <summary>
/// Overlay action codes run from 0 to 6, with DemoEnd set apart at 90.
/// </summary>
public enum OverlayAction {
	None = 0,
	Infected = 1,
	OnFire = 2,
	Blinded = 3,
	Damage = 4,
	Critical = 5,
	Dead = 6,
	DemoEnd = 90
}
