/// <summary>
/// Spawn trigger sources, explicitly numbered as None 0, Timer 1 and Trigger 2.
/// </summary>
public enum SpawnSource {
	None = 0,
	Timer = 1,
	Trigger = 2
}
