/*
 * Positions the main gameplay camera and switches which of the scene's cameras and image effects
 * are active. FixedUpdate moves this GameObject after the Player and, with smoothing on, eases a
 * second point (currentVector) toward it; LateUpdate then places Camera_Main at that point plus
 * any shake offset and snaps Camera_FX to a 100-unit grid. Update runs the state machine in
 * ControlCameras, keyed by index, every frame even when isActive is false, then advances shake and
 * blur. Other scripts drive it through index, ApplyCameraFXShake and the overlay text setters.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	
	public Transform activeCamera;
	private GameObject gameobj;
	private GameObject target;
	
	private Camera cameraMain;
	private Camera cameraFX;
	private Camera cameraHUD;
	private Camera cameraHUDOverlay;
	private Camera cameraOverlay;
	private Camera cameraCutscene;
	private Camera cameraMap;

	public bool freeCamera = false;
	private GameController gameController;
	private CutsceneEventHandler cutsceneEventHandled;
	private OverlayTextController overlayTextController;
	private OverlayTextController overlayAudioTextController;
	private OverlayFX overlayFX;
	private OverlayFXController overlayFXController;
	
	private PlayerController playerController;
	private MapController mapController;
	
	// Camera Shake
	public bool cameraShake = false;
	/// <summary>
	/// Frequency of the shake sway: PingPong runs over impactMagnitude * Time.time, so at 0 the
	/// offset stays at -shakeVelocity while it decays.
	/// </summary>
	public float impactMagnitude = 0.0f;
	private bool cameraBlur = false;
	private MotionBlur motionBlur;
	
	// Generic Camera Offset
	public Vector3 offset = new Vector3( 0.0f, 0.0f, 0.0f);
	
	// Impact Velocity
	public Vector2 impactVelocity = Vector2.zero;
	/// <summary>
	/// Current shake amplitude per axis, signed at random in ApplyCameraFXShake and decayed toward
	/// zero by CameraShake.
	/// </summary>
	private Vector2 shakeVelocity = Vector2.zero;
	private Vector2 cameraImpactVelocity = Vector2.zero;
	
	// Camera Settings
	
	public bool lockCameraYaxis = false;
	public bool smoothFollow 	= true;
	public bool useCameraSmoothing = true;
	public bool cameraFXEnabled = false;
	/// <summary>
	/// Value CameraBlurring restores blurStrength to once a blur has faded out.
	/// </summary>
	private float blurStartStrength = 0.8f;
	private float blurStrength = 0.8f;
	
	// Debug
	public bool drawVisualization = false;
	/// <summary>
	/// centerVector is where the smoothed camera should be and currentVector where it is;
	/// FixedUpdate eases the second toward the first.
	/// </summary>
	private Vector3 centerVector = new Vector3( 0.0f, 0.0f, 0.0f);
	private Vector3 currentVector = new Vector3( 0.0f, 0.0f, 0.0f);	
	private Vector2 offsetCurrentPosition = new Vector2 ( 0.0f, 0.0f );
	
	/// <summary>
	/// Gap between the two smoothing points and the squared rate derived from it; the debug overlay
	/// shows both.
	/// </summary>
	private float smoothDistance;
	private float smoothVelocity = 1.0f;
	private GameObject debugCylinder;	
	private GameObject debugPointA;
	private GameObject debugPointB;
	private GameObject debugCube;
	private Color targetColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
	
	/// <summary>
	/// Camera state code read by ControlCameras; 4 also stops FixedUpdate and LateUpdate from
	/// moving the camera.
	/// </summary>
	public int index;
	
	void Awake () {
		gameobj = gameObject;
		
		target = GameObject.Find ("Player");
		
		if (GameObject.Find ("Camera_Main") != null) {
			cameraMain = GameObject.Find ("Camera_Main").camera;
			motionBlur = cameraMain.GetComponent<MotionBlur>();
		}
		
		if (GameObject.Find ("Camera_FX") != null) {
			cameraFX = GameObject.Find ("Camera_FX").camera;
		}
		
		if (GameObject.Find ("Camera_HUD_Menu") != null) {
			cameraHUD = GameObject.Find ("Camera_HUD_Menu").camera;
		}
		
		if (GameObject.Find ("Camera_HUD_Overlay") != null) {
			cameraHUDOverlay = GameObject.Find ("Camera_HUD_Overlay").camera;
		}
		
		if (GameObject.Find ("Camera_Overlay") != null) {
			cameraOverlay = GameObject.Find ("Camera_Overlay").camera;
		}
		
		if (GameObject.Find ("Camera_Cutscene") != null) {
			cameraCutscene = GameObject.Find ("Camera_Cutscene").camera;
		}
		if (GameObject.Find ("Camera_HUD_Map") != null) {
			cameraMap = GameObject.Find ("Camera_HUD_Map").camera;
		}
		
		// Awake needs Camera_Main, OverlayTextElement, OverlayAudioTextElement, Cutscenes, /System
		// and Player to exist; only the camera lookups above are null-checked.
		overlayTextController = GameObject.Find ("OverlayTextElement").GetComponent<OverlayTextController >();
		overlayAudioTextController = GameObject.Find ("OverlayAudioTextElement").GetComponent<OverlayTextController >();
		
		
		cutsceneEventHandled = GameObject.Find ("Cutscenes").GetComponent<CutsceneEventHandler >();
		gameController = GameObject.Find ("/System").GetComponent<GameController>();
		
		this.overlayFXController = this.gameobj.GetComponent<OverlayFXController>();
		this.overlayFX = this.cameraMain.GetComponent< OverlayFX >();
		
		this.playerController = GameObject.Find ("Player").GetComponent<PlayerController>();
		
		// Load up Debug Frames
		if ( GameObject.Find("DebugPointA") == null ) {
			// Each debug primitive is reused by name if the scene already has it, otherwise
			// created here with its collider disabled so it takes no part in physics.
			debugPointA = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			debugPointA.name = "DebugPointA";
			debugPointA.collider.enabled = false;
		} else {
			debugPointA = GameObject.Find ("DebugPointA");
		}
		
		if ( GameObject.Find("DebugPointB") == null ) {
			debugPointB = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			debugPointB.name = "DebugPointB";
			debugPointB.collider.enabled = false;
		} else {
			debugPointB = GameObject.Find ("DebugPointB");
		}
		
		if ( GameObject.Find("DebugCylinder") == null ) {
			debugCylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
			debugCylinder.name = "DebugCylinder";
			debugCylinder.collider.enabled = false;
		} else {
			debugCylinder = GameObject.Find ("DebugCylinder");
		}
		
		if ( GameObject.Find("DebugCylinder") == null ) {
			debugCylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
			debugCylinder.name = "DebugCylinder";
			debugCylinder.collider.enabled = false;
		} else {
			debugCylinder = GameObject.Find ("DebugCylinder");
		}
		
		if ( GameObject.Find("DebugCube") == null ) {
			debugCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
			debugCube.name = "DebugCube";
			debugCube.collider.enabled = false;
		} else {
			debugCube = GameObject.Find ("DebugCube");
		}

		
		debugPointA.renderer.material.color = new Color(0.0f,0.0f,1.0f,1.0f);
		debugPointA.transform.localScale = new Vector3( 0.75f, 0.75f, 0.75f );
		debugPointB.renderer.material.color = new Color(0.0f,0.0f,1.0f,1.0f);
		debugPointB.transform.localScale = new Vector3( 0.75f, 0.75f, 0.75f );
		debugCylinder.transform.eulerAngles = new Vector3( 90+180,0,0);
		debugCylinder.renderer.material.color = new Color(1.0f,0.0f,0.0f,1.0f);
		debugCube.transform.localScale = new Vector3( 8.0f, 8.0f, 0.01f );
		debugCube.renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
		debugCube.transform.eulerAngles = new Vector3(0,0,180);		
		
	}
		
	public bool isActive = true;
	
	void Start () {
		// Both smoothing points start at the rig's position, so the first smoothing step begins
		// with zero distance.
		centerVector 	= this.gameobj.transform.position;
		currentVector 	= centerVector;
		activeCamera 	= this.cameraMain.transform;	
	}	
	
	void Update () {
		// Runs before the isActive check so menu, pause and map switching keep working while the
		// follow logic is off.
		ControlCameras( this.gameController );
		
		if ( !this.isActive ) return;
		
		CameraShake();
		
		if ( cameraBlur && this.motionBlur != null) CameraBlurring();
	}
	
	private Vector3 lastVector = new Vector3();
	
	void FixedUpdate () {
		if ( !isActive || this.index == 4 ) { 
			return;
		}
		
		Vector3 vel = Vector3.zero;
		
		// Previous minus current position: a positive y means the target moved down since the last
		// step. lastVector starts at the origin, so the first step's value is the player's negated
		// position.
		vel = lastVector - this.target.transform.position;
		
		lastVector = this.target.transform.position;
		
		Vector3 followVector 	= target.transform.position + offset;
	    // Catch-up rate grows with distance: 8 units away gives 2, so y closes 2 * deltaTime of
	    // the gap per step (0.04 at a 0.02 s fixed step, which deltaTime returns inside
	    // FixedUpdate).
	    float distancePercent 	= Vector3.Distance (this.gameobj.transform.position, followVector) * 0.25f;
		
		// Smooth Camera Motion
		if ( this.freeCamera ) {
			Vector2 cameraPosition = new Vector2(Input.GetAxis ("Horizontal"), Input.GetAxis ("Vertical"));
			this.gameobj.transform.Translate ( cameraPosition.x * 25.0f * Time.deltaTime, cameraPosition.y * 25.0f * Time.deltaTime, 0.0f);
			
			this.gameController.playerDisabled = true;
		}
		
		if ( !this.freeCamera ) {
			if ( this.smoothFollow) {						
				// Leads vertically in the direction of travel: offset.y eases toward -10 while the
				// target falls and toward +10 while it rises or stays level.
				if ( vel.y <= 0 ) {
					offset.y = Mathf.Lerp(offset.y, 10, 1.0f * Time.deltaTime );
				} else {
					offset.y = Mathf.Lerp(offset.y, -10, 1.0f * Time.deltaTime );
				}			
				
				// Only y is eased; x and z snap to the target every step.
				gameobj.transform.position = new Vector3(
				    followVector.x,
				    Mathf.Lerp (gameobj.transform.position.y, followVector.y, distancePercent * Time.deltaTime),
				    followVector.z);			
			} else {
				gameobj.transform.position = new Vector3(
				    followVector.x,
				    followVector.y,
				    followVector.z);
			}
		}		
		
		if ( this.useCameraSmoothing) {
			
			float playerVelocity = 0.0f;
			Vector2 cameraPositionTranslation = Vector2.zero;
			
			// Look-ahead applies only in the gameplay state while the player has no horizontal
			// velocity: input pans the view up to 7.5 units, and holding down adds another 10
			// downward.
			if ( playerController.velocity.x == 0.0f && index == -1 )  {
				cameraPositionTranslation = new Vector2 ( Input.GetAxis("Horizontal") * 7.5f, Input.GetAxis ("Vertical") * 7.5f );
				
				if ( Input.GetAxisRaw("Vertical") < 0.0f ) {
					playerVelocity = 10.0f;
				}
			}
			
			offsetCurrentPosition = new Vector2 (Mathf.Lerp ( offsetCurrentPosition.x, cameraPositionTranslation.x, 1.0f * Time.deltaTime ), Mathf.Lerp ( offsetCurrentPosition.y, cameraPositionTranslation.y - playerVelocity, 1.0f * Time.deltaTime ));
			
			centerVector = new Vector3 ( gameobj.transform.position.x + offsetCurrentPosition.x, gameobj.transform.position.y + offsetCurrentPosition.y, gameobj.transform.position.z  );
		
			// The easing rate is the squared gap, so the camera creeps when close and jumps when
			// far: 0.5 units gives 0.25 * 0.02 = 0.005 per step, 2 units gives 0.08, and 10 units
			// gives 2, which Lerp clamps to 1, landing on the target at once.
			smoothDistance = Vector3.Distance( centerVector, currentVector );
			smoothVelocity = Mathf.Pow( smoothDistance, 2.0f );		
			
			currentVector = new Vector3(Mathf.Lerp( currentVector.x, centerVector.x, smoothVelocity * Time.deltaTime ),Mathf.Lerp( currentVector.y, centerVector.y, smoothVelocity * Time.deltaTime ),Mathf.MoveTowards( currentVector.z, centerVector.z, smoothVelocity * Time.deltaTime ));			
		}
		
		if ( drawVisualization ) {		
			// Green at zero distance, equal red and green at 1.5, and full red at 3.
			targetColor = new Color(smoothDistance / 3.0f, 1.0f - smoothDistance / 3.0f, 0.0f, 1.0f );
			
			debugCylinder.renderer.enabled = true;
			// Markers sit 10 units above the points and slightly toward the camera on z; the
			// cylinder's diameter is twice the gap. sharedMaterial changes the colour for every
			// renderer using that material.
			debugCylinder.transform.position = centerVector + new Vector3( 0.0f, 10.0f, -1.0f );
			debugCylinder.transform.localScale = new Vector3( smoothDistance * 2.0f, 0.01f, smoothDistance * 2.0f );
			debugCylinder.renderer.sharedMaterial.color = new Color(targetColor.r, targetColor.g, targetColor.b , 0.5f );
			
			debugPointA.renderer.enabled = true;
			debugPointB.renderer.enabled = true;
			debugPointA.renderer.sharedMaterial.color = new Color(0.0f,0.0f,1.0f,0.5f);
			debugPointB.renderer.sharedMaterial.color = new Color(0.0f,0.0f,1.0f,0.5f);
			debugPointA.transform.position = centerVector + new Vector3( 0.0f, 10.0f, -1.5f );
			debugPointB.transform.position = currentVector + new Vector3( 0.0f, 10.0f, -1.5f );
			
			debugCube.renderer.enabled = true;
			debugCube.transform.position = new Vector3( cameraMain.transform.position.x, cameraMain.transform.position.y, 0.0f) + new Vector3(0.0f, 10.0f, 0.0f );			
			
		} else {
			debugCube.renderer.enabled = false;
			debugCylinder.renderer.enabled = false;
			debugPointA.renderer.enabled = false;
			debugPointB.renderer.enabled = false;
		}
	}
	
	void LateUpdate() {
		// apply shake velocity to Camera
		if ( cameraMain != null && this.index != 4 ) {
			if ( this.useCameraSmoothing ) {		
				this.cameraMain.transform.position = new Vector3(
				    currentVector.x + cameraImpactVelocity.x,
				    currentVector.y + cameraImpactVelocity.y,
			    -100);
			} else {
				this.cameraMain.transform.position = new Vector3(
				    gameobj.transform.position.x + cameraImpactVelocity.x,
				    gameobj.transform.position.y + cameraImpactVelocity.y,
			    -100);				
			}
		}
		
		if ( cameraFX != null ) {			
			// Camera_FX snaps to the centre of the 100-unit cell holding the rig: x 237 becomes
			// floor(2.37) * 100 + 50 = 250, and x -30 becomes -1 * 100 + 50 = -50.
			Vector3 pos = new Vector3 ( gameobj.transform.position.x, gameobj.transform.position.y, this.cameraFX.transform.position.z );
			pos = new Vector3 ( Mathf.FloorToInt(pos.x / 100.0f), Mathf.FloorToInt(pos.y / 100.0f), pos.z );			
			pos = new Vector3 ( pos.x * 100.0f + 50.0f, pos.y * 100.0f + 50.0f, pos.z  );			
			this.cameraFX.transform.position = new Vector3 ( pos.x, pos.y, pos.z );
		}
	}
	
	void OnGUI () {
		if ( !drawVisualization ) return;		
		
		// Debug
		GUI.contentColor = Color.white;
		
		Vector3 pos = new Vector3 ( this.cameraMain.WorldToScreenPoint( debugCube.transform.position ).x, this.cameraMain.WorldToScreenPoint( debugCube.transform.position ).y );
		
		// Screen y is flipped for GUI coordinates; the two labels sit either side of the debug
		// cube's screen point.
		GUILayout.BeginArea( new Rect( new Rect(pos.x + 40, Screen.height - pos.y - 74, 35, 20)));
		GUILayout.Label("D:" + smoothDistance);
		GUILayout.EndArea();
		
		GUILayout.BeginArea( new Rect( new Rect(pos.x - 70, Screen.height - pos.y - 74, 35, 20)));
		GUILayout.Label("V:" + smoothVelocity);
		GUILayout.EndArea();
	}
		
	private void CameraShake () {
		if ( this.cameraShake ) {
			
			// Apply impact sway to camera on nonlinear coordinates;				
			cameraImpactVelocity.x = Mathf.Lerp ( -shakeVelocity.x, shakeVelocity.x, Mathf.PingPong ( ( 1.0f * impactMagnitude ) * Time.time, 1.0f ) );
			cameraImpactVelocity.y = Mathf.Lerp ( -shakeVelocity.y, shakeVelocity.y, Mathf.PingPong ( ( 1.0f * impactMagnitude ) * Time.time, 1.0f ) );
				
			// Amplitude decays 2.5 units per second, so a shake of (1, 0.5) fades in 0.4 s on x
			// and 0.2 s on y; the shake ends once both reach zero.
			shakeVelocity.x = Mathf.MoveTowards ( shakeVelocity.x, 0, 2.5f * Time.deltaTime );
			shakeVelocity.y = Mathf.MoveTowards ( shakeVelocity.y, 0, 2.5f * Time.deltaTime );
			
			if ( shakeVelocity.x == 0 && shakeVelocity.y == 0) {
				this.cameraShake = false;
			}
		}
	}
	
	public void ApplyCameraFXShake (Vector2 impactVelocity) {
		// A new shake is ignored while one is running.
		if ( !this.cameraShake ) {
			this.impactVelocity = impactVelocity;
			
			// The int overload of Random.Range excludes its maximum, returning -2 to 1, so the >=
			// 0 test picks each sign with even odds per axis.
			if (UnityEngine.Random.Range(-2,2) >= 0)	shakeVelocity.x = this.impactVelocity.x;
			else 				shakeVelocity.x = -this.impactVelocity.x;
			
			if (UnityEngine.Random.Range(-2,2) >= 0) 	shakeVelocity.y = this.impactVelocity.y;
			else											shakeVelocity.y = -this.impactVelocity.y;
			
			
			
			this.cameraShake = true;
		}
	} 
	
	void CameraBlurring() {
		this.motionBlur.enabled = true;
		this.motionBlur.blurAmount = this.blurStrength;
		// Blur amount falls by 1 per second; the call after it reaches zero applies amount 0,
		// restores blurStrength and clears cameraBlur, so a blur from 0.8 lasts about 0.8 s.
		if ( this.blurStrength == 0.0f ) {
			this.blurStrength = this.blurStartStrength;
			this.cameraBlur = false;
		}
		this.blurStrength = Mathf.MoveTowards(this.blurStrength, 0, 1.0f * Time.deltaTime);
	}
	
	// FSM Camera Control
	void ControlCameras(GameController gameController) {
		
		// Start game
		if ( gameController.openMenuEnabled) {
			// With the menu allowed, H or StartButton toggles pause: any state except 2 and 10
			// goes to 2, 2 goes back to -1, and the map (10) ignores it; Fire3 or Escape leaves
			// the map for the pause state.
			if ( Input.GetKeyDown(KeyCode.H) || Input.GetButtonDown("StartButton")) {
				if ( this.index != 2 && this.index != 10 ) {
					this.index = 2;
				} else if ( this.index != 10 ) {
					this.index = -1;
				}
			}
			
			if ( Input.GetButtonDown("Fire3") || Input.GetKeyDown (KeyCode.Escape) ) { 
				if ( this.index == 10 ) {
					this.index = 2;
				}
			}
		}

		
		// Each case assumes the cameras and effect components it touches were found in Awake, as
		// nothing here checks for null. Cases 3 and 90 fall back to gameplay (-1) at once, and 99
		// changes nothing.
		switch ( this.index ) {
			case -1: // Gameplay			
				this.cameraMap.enabled = false;
				this.cameraHUD.enabled = false;
				this.cameraHUDOverlay.enabled = false;
				this.cameraCutscene.enabled = false;
				this.cameraMain.enabled = true;
				this.cameraOverlay.enabled = true;
				
				this.cameraMain.GetComponent<BlurEffect>().enabled = false;
				
				// Free camera disables the player every fixed step, so gameplay leaves the player
				// disabled until freeCamera is off.
				if ( !this.freeCamera) {
					gameController.playerDisabled = false;
				}
				
				break;
			case 1: // Gameplay No Interface
				this.cameraOverlay.enabled = false;
				this.cameraMap.enabled = false;
				this.cameraMain.enabled = true;
				this.cameraHUD.enabled = true;
				
				this.cameraHUD.GetComponent<Vignetting>().enabled = true;
				this.cameraHUD.GetComponent<GrayscaleEffect>().enabled = true;
				
				gameController.playerDisabled = true;
				break;
			case 2: // Game Paused
				this.cameraOverlay.enabled = false;
				this.cameraMap.enabled = false;
				this.cameraMain.enabled = true;
				this.cameraHUD.enabled = true;
				this.cameraHUDOverlay.enabled = true;
				
				this.cameraHUD.GetComponent<Vignetting>().enabled = true;
				this.cameraHUD.GetComponent<GrayscaleEffect>().enabled = true;
				
				this.cameraMain.GetComponent<BlurEffect>().enabled = true;
				
				gameController.playerDisabled = true;
				break;
			case 3: // Game Quit
				index = -1;
				break;
			case 4: // Cut Scene
				this.cameraHUD.enabled = false;
				this.cameraHUDOverlay.enabled = false;
				this.cameraOverlay.enabled = false;
				this.cameraCutscene.enabled = true;
				break;
			case 5: // Camera Transition to Main
				this.cameraOverlay.enabled = true;
				this.cameraHUD.enabled = true;
				
				this.cameraHUD.GetComponent<Vignetting>().enabled = false;
				this.cameraHUD.GetComponent<GrayscaleEffect>().enabled = false;
				
				this.cameraMain.GetComponent<BlurEffect>().enabled = true;
								
				gameController.playerDisabled = true;				
				break;
			case 10: // Map View
				this.cameraMap.enabled = true;
				this.cameraMain.enabled = true;
				this.cameraHUDOverlay.enabled = true;
				this.cameraOverlay.enabled = false;
				gameController.playerDisabled = true;
				break;
			case 90: 
				this.overlayFXController.overlayAction = OverlayAction.None;
				overlayFXController.currentAction = 0;
				index = -1;
				break;
			case 99: // Overlay FX
				break;
			case 100: // Overlay Paused				
				gameController.gamePaused = true;
				break;		
		}
		
	}
	
	public void SetOverlayText( string text ) {
		// Sets the flag and the text together on the OverlayTextElement controller found in Awake.
		overlayTextController.startEvent = true;
		overlayTextController.text = text;
	}
	
	public void SetOverlayAudioText( string text ) {
		overlayAudioTextController.startEvent = true;
		overlayAudioTextController.text = text;
	}
}
