/// <summary>
/// Enemy AI selectors; the codes skip values, so Ooze is 10 and BonecrusherSleeping 50.
/// </summary>
public enum EnemyAIType {
	None = 0,
	Spider = 1,
	Spider2 = 2,
	Boss = 3,
	BoneCrusher = 4,
	Ooze = 10,
	BonecrusherSleeping = 50
}
