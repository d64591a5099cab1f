/// <summary>
/// Transform movement kinds with fixed codes, from MoveTo at 1 through FollowPath at 6.
/// </summary>
public enum MoveType {
	None = 0,
	MoveTo = 1,
	MoveSquare = 2,
	Rotate = 3,
	Rotate2 = 4,
	RotateAroundOverDistance = 5,
	FollowPath = 6
}
