/// <summary>
/// Spawnable kinds with fixed codes, from None at 0 through Script at 3.
/// </summary>
public enum SpawnType {
	None = 0,
	Dynamic_Object = 1,
	Object = 2,
	Script = 3
}
