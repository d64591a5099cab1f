/*
 * Moves this HUD object to one of three marker positions chosen by the camera controller's index,
 * and switches the game HUD on or off to match. Nothing happens while isActive is false.
 */
using UnityEngine;

public class HUDCameraController : MonoBehaviour {
	
    private GameObject gameobj = null;
    public GameObject[] targetPositions = { };
    private CameraController cameraController;
    private GameHUD gameHUD;
	public bool isActive = false;
	
	public int currentTarget = 0;
	
    void Awake() {
        gameobj = gameObject;
        cameraController = GameObject.Find("Camera_Target").GetComponent<CameraController>();
        gameHUD = GameObject.Find("HUD_GameMenu_Elements").GetComponent<GameHUD>();
    }

    void Start() {

    }

    void Update() {
		if (!isActive) {
			return;
		}
		
		int target = cameraController.index;
		
		// Indices 2 and 10 keep the HUD's current state. Index 5 is switched off here and back on
		// below in the same frame. Every other index leaves it off.
		if (target != 2 && target != 10) {
			gameHUD.isActive = false;
		}
		
		switch (target) {
			case 1:
				// z is forced to 0, so only the marker's x and y are copied. targetPositions needs
				// at least three entries once index 5 is reached.
				gameobj.transform.position = new Vector3(
					targetPositions[0].transform.position.x, 
					targetPositions[0].transform.position.y, 
					0
				);
				break;
			case 2:
				gameobj.transform.position = new Vector3(
					targetPositions[1].transform.position.x, 
					targetPositions[1].transform.position.y, 
					0
				);
				gameHUD.isActive = true;
				break;
			case 5:
				gameobj.transform.position = new Vector3(
					targetPositions[2].transform.position.x, 
					targetPositions[2].transform.position.y, 
					0
				);
				gameHUD.isActive = true;
				break;
		}
    }
	
}
