/// <summary>
/// Path-following modes, implicitly numbered 0 to 3, so Once is the default.
/// </summary>
public enum FollowMode {
	Once,
	Repeat,
	PingPong,
	Loop
}
