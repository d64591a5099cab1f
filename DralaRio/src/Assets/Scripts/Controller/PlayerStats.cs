using UnityEngine;

/// <summary>
/// Unity calls Awake, Update and OnGUI by name, so even these empty bodies still run.
/// </summary>
public class PlayerStats : MonoBehaviour {

	void Awake()
	{
	}

	// Update is called once per frame
	void Update () {
	}

	void OnGUI()
	{
	}
}
