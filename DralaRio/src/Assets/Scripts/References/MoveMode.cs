/// <summary>
/// Movement repetition modes, explicitly numbered from None at 0 through Constant at 3.
/// </summary>
public enum MoveMode {
	None = 0,
	Once = 1,
	Loop = 2,
	Constant = 3
}
