/*
 * Every frame it passes the player's area to DrawMap, offset by (-6, +8), even when the map is
 * hidden. While the camera controller's index is 10, two indicator lines slide along the map to
 * the current area, with their labels and arrows following, and a pulsing marker sits where the
 * lines cross. Signal and item markers pulse in size and opacity. A signal marker is hidden once
 * CheckSignalCoordinates matches its area.
 */
using UnityEngine;

public class MapController : MonoBehaviour {
	
	public bool isActive;
	
	private GameObject mapCanvas;
	private DrawMap drawMap;
	private GameObject gameobj;
	
	public GameObject[] positionIndicators;
	private Vector3 verticalIndicatorStartPosition = Vector3.zero;
	private Vector3 horizontalIndicatorStartPosition = Vector3.zero;
	
	public GameObject[] positionTextElements;
	private TextMesh[] positionTextMeshes = new TextMesh[2];
	public GameObject[] arrowElements = new GameObject[2];
	
	/// <summary>
	/// Map units per area step. For example, area X 20 with startPosX 16 places the vertical line
	/// (20-16)*0.55 = 2.2 from its start.
	/// </summary>
	private const float DISTANCE = 0.55f;
	/// <summary>
	/// Area coordinates at which the indicator lines sit at their start positions.
	/// </summary>
	private int startPosX = 16;
	private int startPosY = 5;
	
	public GameObject positionIndicatorElement;
	
	public GameObject[] signalIndicators = new GameObject[0];
	public int[] signalValue = new int[0];
	/// <summary>
	/// Entry i pairs with signalIndicators[i] and signalValue[i].
	/// </summary>
	private Vector2[] signalCoordinate = new Vector2[] { new Vector2(18, 6), new Vector2(24, 6), new Vector2(25, 9) };
	
	public GameObject[] itemIndicators = new GameObject[0];
	
	public GameObject[] savePointIcons = new GameObject[0];
	
	private GameController gameController;
	private CameraController cameraController;
	
	private void Awake () {
		
		gameobj = this.gameObject;
		// Requires a child named MapOverlayCanvas and scene objects named System and
		// Camera_Target.
		drawMap = gameobj.transform.FindChild("MapOverlayCanvas").GetComponent<DrawMap>();
		gameController = GameObject.Find("System").GetComponent<GameController>();
		cameraController = GameObject.Find("Camera_Target").GetComponent<CameraController>();
		
		// Only the first two labels get text meshes; labels 2 and 3 are moved but their text is
		// not changed.
		if (positionTextElements.Length != 0) {
			for (int i = 0; i < 2; i++) {
				positionTextMeshes[i] = positionTextElements[i].GetComponent<TextMesh>();
			}
		}
		
		InitSignalValues();
	}
	
	private void Start () {
		// [0] is the horizontal line, which moves only in y with area Y. [1] is the vertical line,
		// which moves only in x with area X.
		horizontalIndicatorStartPosition = positionIndicators[0].transform.position;
		verticalIndicatorStartPosition = positionIndicators[1].transform.position;
	}
	
	private void Update () {
		drawMap.currentCoordinates.x = gameController.currentAreaX - 6;
		drawMap.currentCoordinates.y = gameController.currentAreaY + 8;
		
		// The map is active only while the camera controller's index is 10.
		if (cameraController.index == 10) {
			isActive = true;
		}
		else {
			isActive = false;
		}
		
		if (isActive == false)
			return;
		
		float currentXPos = gameController.currentAreaX - startPosX;
		currentXPos *= DISTANCE;
		float currentYPos = gameController.currentAreaY - startPosY;
		currentYPos *= DISTANCE;
		
		
		
		positionIndicators[0].transform.position = new Vector3(
			positionIndicators[0].transform.position.x,
			horizontalIndicatorStartPosition.y + currentYPos,
			positionIndicators[0].transform.position.z);
		
		positionIndicators[1].transform.position = new Vector3(
			verticalIndicatorStartPosition.x + currentXPos,
			positionIndicators[1].transform.position.y,
			positionIndicators[1].transform.position.z);
		
		
		
		// Each label follows its line along that line's moving axis.
		positionTextElements[0].transform.position = new Vector3(
			positionTextElements[0].transform.position.x,
			positionIndicators[0].transform.position.y,
			positionTextElements[0].transform.position.z);
		
		positionTextElements[1].transform.position = new Vector3(
			positionIndicators[1].transform.position.x,
			positionTextElements[1].transform.position.y,
			positionTextElements[1].transform.position.z);
		
		
		positionTextElements[2].transform.position =  positionTextElements[0].transform.position + new Vector3(0.1f, 0, 0);
		positionTextElements[3].transform.position =  positionTextElements[1].transform.position;
		
		// Text mesh 1 shows X and text mesh 0 shows Y, matching the lines the labels follow.
		positionTextMeshes[1].text = gameController.currentAreaX.ToString();
		positionTextMeshes[0].text = gameController.currentAreaY.ToString();
		
		
		// Arrow 1 follows the horizontal line's y and arrow 0 follows the vertical line's x.
		arrowElements[1].transform.position = new Vector3(
			arrowElements[1].transform.position.x,
			positionIndicators[0].transform.position.y,
			arrowElements[1].transform.position.z);
		
		arrowElements[0].transform.position = new Vector3(
			positionIndicators[1].transform.position.x,
			arrowElements[0].transform.position.y,
			arrowElements[0].transform.position.z);
		
		
		// ApplyPositionIndicatorElement subtracts these offsets back from this object's position,
		// which puts the marker at (vertical line x, horizontal line y), the crossing point.
		float positionOffsetX = gameobj.transform.position.x - positionIndicators[1].transform.position.x;
		float positionOffsetY = gameobj.transform.position.y - positionIndicators[0].transform.position.y;
		ApplyPositionIndicatorElement(new Vector3(positionOffsetX, positionOffsetY, 0));
		
		ApplySignalIndicators();
		
		ApplyItemIndicators();
	}
	
	private void ApplyPositionIndicatorElement (Vector3 target) {
		
		if (positionIndicatorElement == null) return;
		
		positionIndicatorElement.transform.position = new Vector3(
			gameobj.transform.position.x - target.x, 
			gameobj.transform.position.y - target.y, 
			positionIndicatorElement.transform.position.z);
		
		// Alpha swings from 32 to 255 and back every 2 s, and the cast to byte truncates. Scale
		// swings from 0.075 to 0.1 twice as fast.
		float alpha 	= Mathf.Lerp(32, 255, Mathf.PingPong(Time.time * 1, 1.0f));
		positionIndicatorElement.renderer.material.color = new Color32(255, 255, 255, (byte)alpha);
		
		float scale 	= Mathf.Lerp(0.075f, 0.1f, Mathf.PingPong(Time.time * 2, 1.0f));
		positionIndicatorElement.transform.localScale = new Vector3(scale, scale, scale);
	}
	
	private void ApplySignalIndicators () {
		
		if (signalIndicators.Length == 0) return;
		
		
		float alpha 	= Mathf.Lerp(32, 255, Mathf.PingPong(Time.time * 1, 1.0f));
		float scale 	= Mathf.Lerp(0.075f, 0.1f, Mathf.PingPong(Time.time * 2, 1.0f));
		byte opacity 	= (byte)alpha;
		
		for (int i = 0; i < signalIndicators.Length; i++) {
			signalIndicators[i].transform.localScale = new Vector3(scale, scale, scale);
			// Tinted purple each frame. Once hidden, a marker is never shown again here.
			signalIndicators[i].renderer.material.color = new Color32(150, 0, 255, opacity);
			
			if (signalValue[i] == 0) {
				signalIndicators[i].renderer.enabled = false;
			}
		}
	}
	
	private void InitSignalValues () {
		
		// One value per indicator, all starting at 1 (visible).
		signalValue = new int[signalIndicators.Length];
		
		for (int i = 0; i < signalValue.Length; i++) {
			signalValue[i] = 1;
		}
	}
	
	public void CheckSignalCoordinates (Vector2 coord) {
		for (int i = 0; i < signalCoordinate.Length; i++) {
			
			// Vector2.Equals needs an exact match on both components.
			if (signalCoordinate[i].Equals(coord)) {
				signalValue[i] = 0;
			}
		}
	}
	
	private void ApplyItemIndicators () {
		
		if (itemIndicators.Length == 0) return;
		
		float alpha 	= Mathf.Lerp(32, 255, Mathf.PingPong(Time.time * 1, 1.0f));
		float scale 	= Mathf.Lerp(0.075f, 0.1f, Mathf.PingPong(Time.time * 2, 1.0f));
		byte opacity 	= (byte)alpha;
		
		for (int i = 0; i < itemIndicators.Length; i++) {
			itemIndicators[i].transform.localScale = new Vector3(scale, scale, scale);
			// Item markers are tinted blue and are never hidden.
			itemIndicators[i].renderer.material.color = new Color32(0, 150, 255, opacity);
		}
	}
}
