/// <summary>
/// Trigger timing modes, implicitly numbered 0 to 3, so Enter is the default.
/// </summary>
public enum TriggerActive {
	Enter,
	Exit,
	Both,
	Stay
}
