/*
 * Draws a debug panel along the bottom of the screen and feeds its toggles into the camera, player
 * and raycast components. Awake finds these components through scene objects by name. Each Update,
 * while isActive, samples FPS and game time, copies the toggle states onto CameraController and
 * PlayerRaycast, and reads back names for display. OnGUI draws the labels and toggles whose values
 * Update consumes on the next frame. Collision-point labels are drawn even while the panel itself
 * is hidden.
 */
using UnityEngine;

public class DebugController : MonoBehaviour {
	
	///////////////////
	// Gui Variables //
	///////////////////
	public GUISkin debugGUI;
	public GUIStyle boxStyle;
	
	private bool drawCollisionPoints;
	
	
	private PlayerController playerController;
	private PlayerProperties playerProperties;
	private PlayerRaycast playerRaycast;
	
	/////////////////////
	// Control Buttons //
	/////////////////////
	private bool updatePlayerLocation;
	private bool showRaycastCollision;
	private bool showRaycastCollisionPoints;
	private bool showRaycastTargeting;
	
	private Camera cam;
	private CameraController cameraController;
	private bool showCameraDebug;
	private bool freeCamera;
	
	//////////////////
	// System Stats //
	//////////////////
	private int fps;
	/// <summary>
	/// Realtime second at which the next FPS sample is taken.
	/// </summary>
	private float nextTime;
	private bool isActive;
	
	/////////////////////
	// Gui Size Window //
	/////////////////////
	public Vector2 position = new Vector2(0f,0f);
	private Vector2 size = new Vector2(0f,0f);
	
	string activeCamera = string.Empty;
	string activeTransform = string.Empty;
	bool cameraSmoothFollow = true;
	bool cameraSmoothing = true;
	
	string gameTime = string.Empty;
	Vector2 playerLocation = new Vector2(0f,0f);
	
	void Awake(){
		// The objects named Camera_Main, Camera_Target and Player must exist when Awake runs, or
		// these lookups fail.
		cam = GameObject.Find("Camera_Main").camera;
		cameraController = GameObject.Find("Camera_Target").GetComponent<CameraController>();
		
		playerController = GameObject.Find("Player").GetComponent<PlayerController>();
		playerProperties = GameObject.Find("Player").GetComponent<PlayerProperties>();
		playerRaycast = GameObject.Find("Player").GetComponent<PlayerRaycast>();
	}
	
	// Use this for initialization
	void Start () {
	 	size.x = Screen.width;
		size.y = 100f;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!isActive)
			return;
		
		/////////////////////
		// Current Fps     //
		/////////////////////
		double time = Time.realtimeSinceStartup;
		// An instant frame rate, not an average: a 0.02 s frame reads as 50.
		double currentFPS = 1f / Time.deltaTime;
		if(time > nextTime){
			fps = (int)currentFPS;
			// nextTime advances one second per sample, so after a long stall it catches up by
			// taking one sample per frame.
			nextTime++;
		}
		
		/////////////////////
		// Game Time       //
		/////////////////////	
		gameTime = GameTime();
		// Reports the camera target's position, not the player's.
		playerLocation = CurrentPlayerLocation(cameraController.transform.gameObject);
		
		/////////////////////
		// Camera Variables//
		/////////////////////	
		cameraController.drawVisualization = showCameraDebug;
		// These are written every frame, so while this runs the panel toggles override any other
		// setting of these controller fields.
		cameraController.useCameraSmoothing = cameraSmoothing;
		cameraController.smoothFollow = cameraSmoothFollow;
		cameraController.freeCamera = freeCamera;

		/////////////////////
		// Raycast Variables//
		/////////////////////
		if(playerRaycast.activePlatform != null)
			activeTransform = playerRaycast.activePlatform.name;
		else
			activeTransform = string.Empty;
		
		if(cameraController.activeCamera != null)
		  activeCamera = cameraController.activeCamera.name;
		else
			activeCamera = string.Empty;
		
		//////////////
		// get Location
		/////////////
		if(updatePlayerLocation){
			// Acts once: teleports the player to the camera target and then clears the toggle.
			playerController.gameObject.transform.position = cameraController.transform.position;
			updatePlayerLocation = false;
		}
		
		/////////////
		// Collision
		/////////////
		if(showRaycastCollision){
			// The activate flag is raised only when the show state changes, so PlayerRaycast sees
			// an edge instead of a held value.
			if(!playerRaycast.showRaycastCollisionBoxes)
				playerRaycast.activateCollisionBoxes = true;
			playerRaycast.showRaycastCollisionBoxes = true;
		}else{
			if(playerRaycast.showRaycastCollisionBoxes)
				playerRaycast.activateCollisionBoxes = true;
			playerRaycast.showRaycastCollisionBoxes = false;
		}
		
		if(showRaycastCollisionPoints){
			if(!playerRaycast.showRaycastCollisionPoints)
			  playerRaycast.activateCollisionPoints= true;
			playerRaycast.showRaycastCollisionPoints = true;
		}else{
			if(playerRaycast.showRaycastCollisionPoints)
				playerRaycast.activateCollisionPoints= true;
			playerRaycast.showRaycastCollisionPoints = false;
		}
		
		if(showRaycastTargeting){
			playerRaycast.showRaycastTargeting = true;	
		}else	
			playerRaycast.showRaycastTargeting = false;	
		
	}
	
	void OnGUI(){

	// Runs before the isActive check, so point labels still appear while the panel is hidden.
	if(showRaycastCollisionPoints){
		
			Vector3[] hitTransform = new Vector3[4];
			Vector3[] hitScreenPoint = new Vector3[4];
			// Expects debugActiveHitPoint to hold at least four entries.
			for (int i = 0; i < hitTransform.Length; i++) {
				if(playerRaycast.debugActiveHitPoint[i].transform != null) {
					hitTransform[i] = playerRaycast.debugActiveHitPoint[i].transform.position;
					// Flattens each hit onto the z = 0 plane before projecting it to the screen.
					hitTransform[i].z = 0f;
					
					hitScreenPoint[i] = cam.WorldToScreenPoint(hitTransform[i]);
					// Screen y starts at the bottom while GUI y starts at the top, so the label's
					// y is flipped; hits at the player's own position get no label.
					if(playerRaycast.debugActiveHitPoint[i].transform.position != playerRaycast.gameObject.transform.position)
						GUI.Label(new Rect(hitScreenPoint[i].x, Screen.height - hitScreenPoint[i].y, 150f, 30f),
							i + " "+ playerRaycast.debugActiveHitPoint[i].transform.position);
				}
			}
		}
		
		if(!isActive)
		  return;
		
		GUI.skin = debugGUI;
		GUI.contentColor = Color.white;
		
		// The panel spans the full screen width, its top sits size.y pixels above the bottom edge,
		// and position shifts it.
		GUILayout.BeginArea(new Rect(0f + position.x, Screen.height - size.y + position.y, Screen.width, size.y));
			GUILayout.Box("", "Background", GUILayout.Width(Screen.width), GUILayout.Height(size.y));
		
		GUILayout.BeginArea(new Rect(0f, 0f, 90f, 100f), "SYSTEM", "Content");
			GUILayout.Space(20f);
			GUILayout.Label("Build: Feb 2014", "Text");
			GUILayout.Label("FPS: " + fps, "Text");
			GUILayout.Label("Time: " + gameTime, "Text");
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(100f, 0f, 190f, 100f), "GAME", "Content");
			GUILayout.Space(20f);
			GUILayout.Label("Area: " + playerLocation, "Text");
			GUILayout.Label("Gravity: " + playerController.playerControllerCurrentValues.gravity, "Text");
			GUILayout.Label("Velocity: " + playerController.velocity, "Text");
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(220f, 0f, 90f, 100f), "PLAYER", "Content");
			GUILayout.Space(20f);
			GUILayout.Label("Health: "+ playerProperties.currentValues.health + " / " + playerProperties.currentValues.maxHealth, "Text");
			GUILayout.Label("Energy: "+ playerProperties.currentValues.energy + " / " + playerProperties.currentValues.maxEnergy, "Text");
			GUILayout.Label("Damage: "+ playerProperties.currentValues.damage, "Text");
			GUILayout.Label("Points: "+ playerProperties.currentValues.points, "Text");
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(300f, 0f, 150f, 100f), string.Empty, "Content");
			GUILayout.Space(20f);
			GUILayout.Label("Speed: " + playerController.playerControllerCurrentValues.speed, "Text");
			GUILayout.Label("Jump Power: " + playerController.playerControllerCurrentValues.jumpPower, "Text");
			// Turning this on makes the next Update move the player, after which Update clears the
			// toggle.
			updatePlayerLocation = GUILayout.Toggle(updatePlayerLocation, "Update Position", "Toggle");
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(430f, 0f, 190f, 100f), "COLLISION", "Content");
			GUILayout.Space(20f);
			GUILayout.Label("Active Contact: " + activeTransform, "Text");
			showRaycastCollision = GUILayout.Toggle(showRaycastCollision, "Show Collision Boxes", "Toggle");
			showRaycastCollisionPoints = GUILayout.Toggle(showRaycastCollisionPoints, "Show Collision Points", "Toggle");
			showRaycastTargeting = GUILayout.Toggle(showRaycastTargeting, "Show Raycast Targeting", "Toggle");
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(620f, 0f, 190f, 100f), "CAMERA", "Content");
			GUILayout.Space(20f);
			GUILayout.Label("Active Camera: " + activeCamera, "Text");
			showCameraDebug = GUILayout.Toggle(showCameraDebug, "Show Visualization", "Toggle");
			cameraSmoothFollow = GUILayout.Toggle(cameraSmoothFollow, "Dynamic Camera", "Toggle");
			cameraSmoothing = GUILayout.Toggle(cameraSmoothing, "Move Camera", "Toggle");
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(790f, 0f, 190f, 100f), string.Empty, "Content");
			GUILayout.Space(20f);
			freeCamera = GUILayout.Toggle(freeCamera, "Free Camera", "Toggle");
			GUILayout.Label("Distance: " + cameraController.activeCamera.position.z, "Text");
			GUILayout.Label("FOV: " + cameraController.activeCamera.camera.fov, "Text");
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(900f, 0f, 190f, 100f), "INPUT", "Content");
			GUILayout.Space(20f);
			GUILayout.Label("Input Velocity: " + playerController.inputVelocity, "Text");
			GUILayout.Label("Direction: " + playerController.direction, "Text");
		GUILayout.EndArea();
		
		GUILayout.EndArea();
			
	}

	
	/// <summary>
	/// Formats seconds since startup as h:m:s without zero padding. For 3725 s: 3725 % 60 = 5, 3725
	/// / 60 = 62 minutes, 62 / 60 = 1 hour, 62 % 60 = 2, giving "1:2:5".
	/// </summary>
	string GameTime(){
		
		double time = Time.realtimeSinceStartup;
		int seconds = (int)time % 60;
		int minutes = (int)time / 60;
		int hours = minutes / 60;
		string gameTime = hours.ToString() + ":" + (minutes % 60).ToString()+ ":" + seconds.ToString();
		
		return gameTime;
	}
	
	/// <summary>
	/// Converts a world position to a 100-unit grid cell by flooring; (250, -30) becomes (2, -1),
	/// because flooring -0.3 gives -1.
	/// </summary>
	static Vector2 CurrentPlayerLocation(GameObject gameobj){
		
		float x = gameobj.transform.position.x / 100;
		x = Mathf.FloorToInt(x);
		
		float y = gameobj.transform.position.y / 100;
		y = Mathf.FloorToInt(y);
		
		Vector2 position = new Vector2(x, y);
		return position;	
	}
	
}
