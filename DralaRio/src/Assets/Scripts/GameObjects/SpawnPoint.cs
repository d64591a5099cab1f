/*
 * Spawns objects from this point, but only while testnewstuff is set. For the Dynamic_Object type,
 * Start builds two pools of maxAmount inactive clones of gameobj, each with a random velocity,
 * scale and rotation. With the Timer source, Update sets spawnIsTrue whenever the timer built from
 * spawnInterval fires, and each spawn activates the next spawnAmountPerOnce clones. The two pools
 * alternate. When the index would pass maxAmount, activation moves to the other pool, and partway
 * through one pool the other is reset with fresh random values. Because spawnIsTrue is public,
 * other code can request a spawn too; the Script type skips Update entirely.
 */
using UnityEngine;
using DralaRio.TimerEvents;

public class SpawnPoint : MonoBehaviour {
	
	public SpawnType type;
	public SpawnSource source;
	
	public GameObject gameobj;
	GameObject clone;
	public int spawnAmountPerOnce = 1;
	public Vector3 offset = new Vector3(0, 0, 0);
	public Vector2 sizeMinMax = new Vector2(0, 0);

	public float spawnInterval;
	public float delay;
	
	bool isActive;
	bool resetSpawn;
	bool spawnOnce;
	
	public bool waitForDestoy;
	
	public int bufferCounter;
	public bool clearBuffer;
	public GameObject[] buffer = new GameObject[32];
	
	public Transform trigger;
	bool triggerIsTrue;
	bool triggerTempBool;
	TriggerController triggerController;
	bool tempBool;
	
	public bool spawnIsTrue;
	bool startEvent = true;
	
	TimerClass delayTimer = new TimerClass();
	TimerClass spawnTimer = new TimerClass();
	
	/// <summary>
	/// Size of each of the two pools, read once in Start.
	/// </summary>
	public int maxAmount = 32;
	GameObject[] objectBuffer0 = new GameObject[0];
	GameObject[] objectBuffer1 = new GameObject[0];
	DynamicObject[] dynamicObjectBuffer0;
	DynamicObject[] dynamicObjectBuffer1;
	/// <summary>
	/// currentBuffer selects pool 0 or 1; currentInt is the first index activated by the current
	/// spawn.
	/// </summary>
	int currentBuffer, currentInt;
	
	public Vector3 randomAxis = Vector3.one;
	public Vector2 randomVelocity = Vector2.zero;
	public Vector2 randomSize = Vector2.zero;

	public bool testnewstuff;

	void Awake() {
	}
	
	// Use this for initialization
	void Start () {
		
		if (!testnewstuff) { return; }
	
		switch (type) {
			case SpawnType.Object :
				break;
				
			case SpawnType.Dynamic_Object :
				DynamicObjectBuffer();
				break;
		}
		
		
		switch (source) {
			
			case SpawnSource.None :
				break;
			
			case SpawnSource.Timer :
				spawnTimer = new TimerClass(spawnInterval);
				break;
			
			case SpawnSource.Trigger :
				break;
		}
		

	}
	
	// Update is called once per frame
	void Update () {
		
		if (!testnewstuff) { return; }
		
		if(type == SpawnType.Script) { return; }

		switch(source) {
		
			case SpawnSource.None:
				break;
			
			case SpawnSource.Timer:
					
				// Starts a timer cycle once: the wait time is fixed from the current time, and
				// startEvent stays false until the timer fires.
				if(startEvent) {
					spawnTimer.waitTime = Time.time + spawnTimer.nextTime;
					startEvent = false;
				}
				
				if(TimerEvents.ApplyNextTime(spawnTimer.waitTime, Time.time)) {
					spawnIsTrue = true;
					startEvent = true;
				}

				break;
				
			case SpawnSource.Trigger:
				break;
		}
		
		switch(type) {
			case SpawnType.Dynamic_Object :
				if (spawnIsTrue) {
					ApplyDynamicObjectBuffer();
					spawnIsTrue = false;
				}
				
				break;
				
			default :
				break;
		}

	}
	
	void ApplyDynamicObjectBuffer() {
		
		// Example with maxAmount 32 and 4 per spawn: 24 becomes 28, and 28 + 4 is not above 32, so
		// clones 28–31 activate. The next call gives 32, and 36 > 32 switches pools and restarts
		// at 0–3.
		currentInt += spawnAmountPerOnce;
		
		if(currentInt + spawnAmountPerOnce > maxAmount) {
			if(currentBuffer == 0) { currentBuffer = 1; } else { currentBuffer = 0; }			
			currentInt = 0;
		}
		
		if(currentBuffer == 0) {
			ActiveDynamicObjectBuffer(objectBuffer0, dynamicObjectBuffer0, objectBuffer1, dynamicObjectBuffer1);
		}
		
		if(currentBuffer == 1) {			
			ActiveDynamicObjectBuffer(objectBuffer1, dynamicObjectBuffer1,  objectBuffer0, dynamicObjectBuffer0);
		}
	}
	
	void ActiveDynamicObjectBuffer(GameObject[] activeBuffer, DynamicObject[] activeComponent, GameObject[] resetBuffer, DynamicObject[] component) {
		
		for(int i=currentInt; i<currentInt+spawnAmountPerOnce; i++) {
			activeBuffer[i].SetActive(true);							
			activeComponent[i].CachedSubObjectsEnabled(true);
			
			// Reaching index maxAmount/2 (16 of 32) deactivates and re-randomizes the other pool,
			// so it is ready when activation switches to it.
			if(i == maxAmount/2) {
				ResetDynamicObjectBuffer(resetBuffer, component);
			}
		}	
	}
	
	/// <summary>
	/// Both pools are filled in Start before any spawn, so activation only toggles existing clones.
	/// </summary>
	void DynamicObjectBuffer() {
		
		objectBuffer0 = new GameObject[maxAmount];
		objectBuffer1 = new GameObject[maxAmount];
		
		dynamicObjectBuffer0 = new DynamicObject[objectBuffer0.Length];
		dynamicObjectBuffer1 = new DynamicObject[objectBuffer1.Length];
		
		CreateDynamicObjectBuffer(objectBuffer0, dynamicObjectBuffer0);
		CreateDynamicObjectBuffer(objectBuffer1, dynamicObjectBuffer1);
	}
	
	void CreateDynamicObjectBuffer(GameObject[] buffer, DynamicObject[] dynamicObject) {
		for (int i = 0; i < buffer.Length; i++) {
		
			// Both x and z draw from ±randomVelocity.x, scaled by randomAxis, and y draws from 0
			// to randomVelocity.y. Example: randomVelocity (3,5) with randomAxis (1,1,0) gives x
			// in [-3,3], y in [0,5] and z 0.
			float rvX = Random.Range(-randomVelocity.x*randomAxis.x, randomVelocity.x*randomAxis.x);
			float rvY = Random.Range(0*randomAxis.y, randomVelocity.y*randomAxis.y);
			float rvZ = Random.Range(-randomVelocity.x*randomAxis.z, randomVelocity.x*randomAxis.z);
				
			// Each axis draws independently from [randomSize.x, randomSize.y]; a zero randomSize
			// keeps the prefab's scale.
			float rsX = Random.Range(randomSize.x, randomSize.y);
			float rsY = Random.Range(randomSize.x, randomSize.y);
			float rsZ = Random.Range(randomSize.x, randomSize.y);

			buffer[i] = Instantiate(gameobj, gameObject.transform.position, gameobj.transform.rotation) as GameObject;

			if(randomSize != Vector2.zero) {
				buffer[i].transform.localScale = new Vector3(rsX, rsY, rsZ);
			}
			
			buffer[i].transform.rotation = Random.rotation;
			buffer[i].transform.name = gameobj.name + " " + i.ToString();
			dynamicObject[i] = buffer[i].GetComponent<DynamicObject>();
			
			dynamicObject[i].velocity = new Vector3(rvX, rvY, rvZ);
			// The int overload of Random.Range excludes its maximum, so this yields 10 to 19.
			dynamicObject[i].rotationVelocity = Random.Range(10, 20);
			
			dynamicObject[i].isCached = true;
			dynamicObject[i].CachedSubObjectsEnabled(false);
			
			// Parenting to the spawn point is what lets ResetDynamicObjectBuffer move clones back
			// to it.
			buffer[i].transform.parent = transform;
			buffer[i].SetActive(false);						
		}
	}
	
	void ResetDynamicObjectBuffer(GameObject[] buffer, DynamicObject[] dynamicObject) {
		
		for (int i = 0; i < buffer.Length; i++) {
			
			float rvX = Random.Range(-randomVelocity.x*randomAxis.x, randomVelocity.x*randomAxis.x);
			float rvY = Random.Range(0*randomAxis.y, randomVelocity.y*randomAxis.y);
			float rvZ = Random.Range(-randomVelocity.x*randomAxis.z, randomVelocity.x*randomAxis.z);
			
			dynamicObject[i].CachedSubObjectsEnabled(false);
			dynamicObject[i].SetDefaultProperities();
			
			dynamicObject[i].velocity = new Vector3(rvX, rvY, rvZ);
			dynamicObject[i].rotationVelocity = Random.Range(10, 20);
			
			// Returns the clone to its parent, the spawn point, before it is hidden again.
			buffer[i].transform.position = buffer[i].transform.parent.position;
			buffer[i].transform.rotation = Random.rotation;
			buffer[i].SetActive(false);
		}
		
	}
}
