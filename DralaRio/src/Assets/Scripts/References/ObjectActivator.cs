/// <summary>
/// Activator source codes, explicitly set as Default 0, Player 1 and Trigger 2.
/// </summary>
public enum ObjectActivator {
	Default = 0,
	Player = 1,
	Trigger = 2
}
