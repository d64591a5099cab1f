/// <summary>
/// Highlight kinds; Danger follows Default's explicit 0, so its value is 1.
/// </summary>
public enum HighLightType {
	Default = 0,
	Danger
}
