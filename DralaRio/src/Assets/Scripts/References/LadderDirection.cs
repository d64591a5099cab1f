/// <summary>
/// Ladder side, with Left as 0 and so the default, and Right as 1.
/// </summary>
public enum LadderDirection {
	Left,
	Right
}
