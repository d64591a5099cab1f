/// <summary>
/// Screens numbered from 1, so ShowCodex is 4 and zero has no name.
/// </summary>
public enum GUIScreen {
	ShowMap = 1,
	ShowItems,
	ShowLog,
	ShowCodex
}
