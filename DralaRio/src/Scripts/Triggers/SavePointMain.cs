using UnityEngine;


public class SavePointMain : MonoBehaviour {

    GameObject gameobj;

	PlayerGameplay playerGameplay;
	CameraController cameraController;
	
	void Awake ()
	{
		//Set the gameobject
		gameobj = gameObject;
		
		// Both lookups need active objects named exactly "Player" and "Camera_Target" when Awake
		// runs, or GetComponent throws.
		playerGameplay = GameObject.Find("Player").GetComponent<PlayerGameplay>();
		cameraController = GameObject.Find("Camera_Target").GetComponent<CameraController>();
	}
	
	
	void OnTriggerEnter(Collider collider)
	{
		//	Activate Saving System
		//	When player enters the trigger
		if (collider.tag == "Player")
		{
			playerGameplay.savePlayer = true;
		}
		 
	}
	
	
	
}
