/// <summary>
/// The three boss parts: left hand, right hand and the boss itself.
/// </summary>
public enum EnemyBossParts {
	LeftHand = 0,
	RightHand = 1,
	Boss = 2
}
