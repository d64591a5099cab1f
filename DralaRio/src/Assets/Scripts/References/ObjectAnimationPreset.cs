/// <summary>
/// Animation preset codes; None is zero, so it is the default value.
/// </summary>
public enum ObjectAnimationPreset {
	None = 0,
	StonePedestal_01 = 1,
	StoneCalendar = 2
}
