/// <summary>
/// Two sweep events, rewind and fast-forward, with the explicit values 1 and 3.
/// </summary>
public enum SweepEvents {
	Rewind = 1,
	FastForward = 3
}
