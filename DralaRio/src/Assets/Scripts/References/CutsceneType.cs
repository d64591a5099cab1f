/// <summary>
/// Cutscene kinds; DemoEnd sits apart at 90, the same number as OverlayAction.DemoEnd.
/// </summary>
public enum CutsceneType {
	Default = 0,
	Intro = 1,
	DemoEnd = 90
}
