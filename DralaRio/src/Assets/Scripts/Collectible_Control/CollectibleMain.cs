/*
 * Drives a pickup: when the player enters its trigger, the item's effect is applied through
 * CollectibleProperties. Most pickups are then destroyed at once, but point items fly toward a
 * fixed point near the top-left of the screen before being destroyed. Awake finds the player,
 * system and HUD components by fixed scene paths, so those objects must exist when the pickup
 * wakes. The collected flag links the trigger handler to the flight in Update.
 */
using UnityEngine;
using DralaRio.Collisions;

public class CollectibleMain : MonoBehaviour {
	
	public GameObject[] CustomTransforms = {};
	private CollectibleProperties collectibleProperties;
	private DynamicSurfaceController dynamicSurfaceController;
	private MessageSystem messageSystem;
	private OverlayController hudOverlayController;
	private PlayerProperties playerProperties;
	private PlayerInventory playerInventory;
	private PlayerController playerController;
	private GameStats gameStats;
	private GameObject gameobj;
	/// <summary>
	/// Set only in the Point branch of OnTriggerEnter; it starts the flight and blocks a second
	/// pickup.
	/// </summary>
	private bool collected = false;
	/// <summary>
	/// Flight ramp angle in degrees, raised by 50 per second and held at 90.
	/// </summary>
	private float angle = 0;
	private Camera cam;
	private AudioSource audioSource;
	
	
	void Awake() {
		gameobj = gameObject;
		collectibleProperties = gameobj.GetComponent<CollectibleProperties>();
		
		if (gameobj.GetComponent<DynamicSurfaceController>() != null) {
			dynamicSurfaceController = gameobj.GetComponent<DynamicSurfaceController>();
		}

		messageSystem = transform.Find("/System").GetComponent<MessageSystem>();
		hudOverlayController = GameObject.Find("HUD_Overlay_Elements").GetComponent<OverlayController>();
		gameStats = transform.Find("/System").GetComponent<GameStats>();
		playerProperties = transform.Find("/Player").GetComponent<PlayerProperties>();
		playerInventory = transform.Find("/Player").GetComponent<PlayerInventory>();
		playerController = transform.Find("/Player").GetComponent<PlayerController>();
		cam = GameObject.Find("Camera_Main").camera;
		
		// The sound is taken only when exactly three custom transforms are set and the third
		// carries an AudioSource.
		if (CustomTransforms.Length == 3 && CustomTransforms[2].GetComponent<AudioSource>() != null) {
			audioSource = CustomTransforms[2].GetComponent<AudioSource>();
		}
		
	}
	
	void Update() {
		
		// Restarts the clip whenever it stops, so it keeps repeating.
		if (audioSource != null && !audioSource.audio.isPlaying) {
			audioSource.Play();
		}
		
		if (collected) {
			
			if (angle < 90) {
				angle += 50 * Time.deltaTime;
			} else {
				angle = 90;
			}
			
			// mag rises from 0 to 1 along a sine curve over 1.8 seconds. At 0.6 seconds the angle
			// is 30, so the speed is 25 * 0.5 = 12.5 units per second.
			float mag = Mathf.Sin(angle * Mathf.Deg2Rad);
			
			// Screen pixel (75, 825) projected 70 units in front of the camera is the target of
			// the flight.
			Vector3 screenPoint = cam.ScreenToWorldPoint(new Vector3(75, 825, 70));
			Vector3 targetPoint = screenPoint - gameobj.transform.position;
			Quaternion targetRotation = Quaternion.LookRotation(targetPoint, Vector3.left);
			gameobj.transform.rotation = 
				Quaternion.Slerp(gameobj.transform.rotation, targetRotation, 15 * Time.deltaTime);
			gameobj.transform.Translate(Vector3.forward * (25 * mag) * Time.deltaTime);
			
			float collectibleDistance = (screenPoint - transform.position).sqrMagnitude;
			
			// A squared distance under 10 means the pickup is within about 3.16 units of the
			// target.
			if (collectibleDistance < 10) {
				
				if (collectibleProperties.itemType == ItemType.Point || 
					collectibleProperties.itemType == ItemType.IncreaseHealth ||
					collectibleProperties.itemType == ItemType.IncreaseEnergy) {
					
					CustomTransforms[0].transform.renderer.material.renderQueue = 3500;
					CustomTransforms[0].transform.gameObject.active = false;

					hudOverlayController.update = true;
					
					Destroy(gameobj);
				}
				
			}
			
		}

	}
	
	private void OnTriggerEnter(Collider collider) {
		
		if (Collisions.GetObjectType(collider) == ObjectClass.Player) {
			
			if (collected) {
				return;
			}
			
			// This is computed before ApplyCollectible, which may add the item, so the check
			// reflects the slots as they were on contact. With no slots, TrueForAll yields true.
			bool inventoryFull = System.Array.TrueForAll(playerInventory.currentInventory.item, item => item != null && item.type != ItemType.None);
			collectibleProperties.ApplyCollectible(playerProperties, playerController, playerInventory, messageSystem, gameStats);
			
			if (collectibleProperties.itemType == ItemType.Point) {
				collected = true;
				
				if (dynamicSurfaceController != null) {
					dynamicSurfaceController.SpawnSurfaceEffect(gameobj.transform.position, gameobj.transform.rotation);
				}
				
			} else if (collectibleProperties.itemType == ItemType.IncreaseHealth || collectibleProperties.itemType == ItemType.IncreaseEnergy ||
				collectibleProperties.itemType == ItemType.HealthPack || collectibleProperties.itemType == ItemType.EnergyPack ||
				collectibleProperties.itemType == ItemType.Trophy ||
				((collectibleProperties.itemType == ItemType.Equipment || collectibleProperties.itemType == ItemType.Weapon) && !inventoryFull)) {
			
				// Reached for packs, stat increases and trophies, and for equipment or weapons
				// only when a free slot existed; otherwise the pickup stays in the scene.
				Destroy(gameobj);
				
			}
			
		}
		
	}
	
	public void ActivateCollectible() {
		enabled = true;
	}
	
	public void DeActivateCollectible() {
		enabled = false;
	}

}
