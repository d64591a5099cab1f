/// <summary>
/// Dialogue ids grouped by hundreds: tutorials in the 100s, game 200, puzzle 300.
/// </summary>
public enum Dialogue {
	None = 0,
	tutorial_000 = 100,
	tutorial_001 = 101,
	tutorial_002 = 102,
	game_000 = 200,
	puzzle_001 = 300
}
