/*
 * Component storing a block's identifier string, empty unless set in the inspector.
 */
using UnityEngine;

public class BlockProperties : MonoBehaviour
{
	public string blockID = string.Empty;
}
