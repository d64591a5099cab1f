/// <summary>
/// Not a MonoBehaviour, so instances come from new rather than being attached to objects.
/// </summary>
public class PlayerTriggerValues {

	public bool ladderActive = false;						// Flag to check if player is in range of ladder trigger
	public bool waterActive = false;						// Flag to check if player is in range of water trigger
}
