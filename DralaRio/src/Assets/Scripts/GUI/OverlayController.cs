/*
 * Drives the on-screen display. About five times a second it copies the player's points, health
 * and energy values into text controllers. When the overlay camera's aspect ratio changes, it
 * moves the main elements sideways. It fades a checkpoint graphic and a clue graphic in and out
 * through a shader float. Awake caches the components and records each element's offset against a
 * 16:9 reference, and Update rescales those offsets. Other code asks for a banner by setting
 * showCheckPoint or showClueFound; Update consumes each flag once and starts a fade-in, a 2.5 s
 * wait and a fade-out.
 */
using UnityEngine;
using System.Collections;

public class OverlayController : MonoBehaviour {	
	
	public GameObject[] mainElements;
	public GameObject pointsTextElement;
	public GameObject healthTextElement;
	public GameObject healthMaxTextElement;
	public GameObject energyTextElement;
	public GameObject energyMaxTextElement;
	public GameObject checkpointGraphic;
	public GameObject clueFoundGraphic;
	
	/// <summary>
	/// Gates the stat refresh; the UpdateStats coroutine clears it for 0.2 s and then sets it
	/// again.
	/// </summary>
	public bool update;
	public bool showCheckPoint;
	public bool showClueFound;
	/// <summary>
	/// True while a Dissolving coroutine runs; FadeIn and FadeOut do nothing while it is set, so a
	/// fade requested during another fade is skipped.
	/// </summary>
	bool isActive;
	
	float aspectRatio;
	public float dissolvingSpeed = 1;
	
	Camera overlayCamera;
	PlayerProperties playerProperties;
	OverlayTextController pointsTextController, healthTextController, healthMaxTextController, energyTextConroller, energyMaxTextController;
	
	/// <summary>
	/// Each entry is this object's position minus the element's position, captured in Awake.
	/// </summary>
	Vector3[] mainElementOriginalPositions;
	/// <summary>
	/// Horizontal offset divided by the 16:9 reference, so multiplying by the current aspect gives
	/// the scaled offset.
	/// </summary>
	float[] offsetValue;
	
	void Awake() {			
		overlayCamera = GameObject.Find("Camera_Overlay").camera;
		playerProperties = GameObject.Find("Player").GetComponent<PlayerProperties>();
		pointsTextController = pointsTextElement.GetComponent<OverlayTextController>();
		healthTextController = healthTextElement.GetComponent<OverlayTextController>();
		energyTextConroller = energyTextElement.GetComponent<OverlayTextController>();
		healthMaxTextController = healthMaxTextElement.GetComponent<OverlayTextController>();
		energyMaxTextController = energyMaxTextElement.GetComponent<OverlayTextController>();

		InitOverlayElementPositions();
	}
	
	// Use this for initialization
	void Start () {
		update = true;
	}
	
	// Update is called once per frame
	void Update () {
		ApplyOverlayElementPositions();		
		
		// UpdateStats clears update before its first yield, so later frames skip this block until
		// 0.2 s pass; the texts are still written this frame.
		if(update) {
			StartCoroutine("UpdateStats");
			pointsTextController.text = playerProperties.currentValues.points.ToString();
			healthTextController.text = playerProperties.currentValues.health.ToString();
			energyTextConroller.text = playerProperties.currentValues.energy.ToString();
			healthMaxTextController.text = "  / " + playerProperties.currentValues.maxHealth.ToString();
			energyMaxTextController.text = "  / " + playerProperties.currentValues.maxEnergy.ToString();
		}
		
		if(showCheckPoint) {
			StartCoroutine("ShowCheckPoint");
			showCheckPoint = false;
		}
		
		if(showClueFound) {
			StartCoroutine("ShowClueFound");
			showClueFound = false;
		}
	}
	
	void InitOverlayElementPositions() {
		
		// The layout is assumed to be authored at 16:9, so at that aspect
		// ApplyOverlayElementPositions moves nothing.
		aspectRatio = 16f/9f;

		mainElementOriginalPositions = new Vector3[mainElements.Length];
		offsetValue = new float[mainElements.Length];
		
		for (int i = 0; i < mainElementOriginalPositions.Length; i++) {
			mainElementOriginalPositions[i] = gameObject.transform.position - mainElements[i].transform.position;
			// Example: an x offset of 3.2 at 16:9 gives 1.8; at a 4:3 aspect the element ends up
			// 1.8 × 1.333 = 2.4 from the controller.
			offsetValue[i] = mainElementOriginalPositions[i].x/aspectRatio;
		}
	}
	
	void ApplyOverlayElementPositions() {
		float newAspectRatio = overlayCamera.aspect;
				
		// Exact float comparison, so elements are only rewritten on frames where the camera aspect
		// actually changed.
		if(newAspectRatio != aspectRatio) {
			
			aspectRatio = newAspectRatio;
			
			for (int i = 0; i < mainElements.Length; i++) {
				// Only x follows the aspect; y and z keep their original offsets from the
				// controller.
				mainElements[i].transform.position = new Vector3(
					gameObject.transform.position.x + -(aspectRatio*offsetValue[i]), 
					gameObject.transform.position.y - mainElementOriginalPositions[i].y,
					gameObject.transform.position.z - mainElementOriginalPositions[i].z);	
			}
		}
	}
	
	public void FadeOut(GameObject gameobj) {
		if (!gameobj) {
			Debug.LogError("Dissolving object missing!");
		} else {
			if(!isActive) {
				StartCoroutine(Dissolving(gameobj, 0, 1));	
			}
		}
	}
	
	public void FadeIn(GameObject gameobj) {
		if (!gameobj) {
			Debug.LogError("Dissolving object missing!");
		} else {
			if(!isActive) {
				StartCoroutine(Dissolving(gameobj, 1, 0));	
			}
		}
	}
	
	/// <summary>
	/// FadeIn drives _BlendAmount from 1 to 0 and FadeOut from 0 to 1. MoveTowards advances by
	/// deltaTime × dissolvingSpeed each frame, so at speed 1 a full blend takes about one second.
	/// MoveTowards lands exactly on the target, so the equality break ends the loop.
	/// </summary>
	IEnumerator Dissolving(GameObject gameobj, float from, float to) {
		
		isActive = true;
		
		while(true) {	
		
			from = Mathf.MoveTowards(from, to, Time.deltaTime*dissolvingSpeed);
			
			gameobj.renderer.material.SetFloat("_BlendAmount", from);
			
			if(from == to) { break; }
			
			yield return 0;
		}
		
		isActive = false;
	}
	
	IEnumerator ShowCheckPoint() {		
		FadeIn(checkpointGraphic);
		// At the default speed the one-second fade-in has finished before this 2.5 s wait ends, so
		// FadeOut is not blocked by isActive.
		yield return new WaitForSeconds(2.5f);
		FadeOut(checkpointGraphic);
	}
	
	IEnumerator ShowClueFound() {
		FadeIn(clueFoundGraphic);
		yield return new WaitForSeconds(2.5f);
		FadeOut(clueFoundGraphic);
	}
	
	IEnumerator UpdateStats() {
		update = false;
		yield return new WaitForSeconds(0.2f);
		update = true;
	}
}
