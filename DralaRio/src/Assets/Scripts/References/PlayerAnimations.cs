/// <summary>
/// Player animation states, starting at Default 0 and then Idle 1 up through Shoot 9.
/// </summary>
public enum PlayerAnimations	{
	Default = 0,
	Idle,
	Walk,
	Run,
	Jump,
	Climb,
	Falling,
	Fall_Ground,
	Jump_Ladder,
	Shoot
}
