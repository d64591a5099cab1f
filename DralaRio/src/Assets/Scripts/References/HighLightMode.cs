/// <summary>
/// Highlight states with explicit codes: None 0, Interact 1 and Danger 2.
/// </summary>
public enum HighLightMode {
	None = 0,
	Interact = 1,
	Danger = 2
}
