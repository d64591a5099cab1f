/// <summary>
/// Choice of starting end; First is 0, so it is the default value.
/// </summary>
public enum FollowStart {
	First,
	Last
}
