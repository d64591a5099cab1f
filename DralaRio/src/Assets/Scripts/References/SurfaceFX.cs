/// <summary>
/// Surface effects with explicit, non-contiguous values, 6 to 12, then 19.
/// </summary>
public enum SurfaceFX {
	Fire02_Burnt = 6,
	Fire02_Sparks_Burst = 7,
	Fire02_Smoke_Bursts = 8,
	Ink_Black_Goo = 9,
	Ink_Black_Goo_2 = 10,
	Point_Spawn_Elemental = 11,
	Circle_01 = 12,
	Acid_Victim = 19
}
