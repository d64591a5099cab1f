/*
 * Pools amount copies of sourceObject under the scene object named "ObjectPool". The copies are
 * created inactive, with their sub-objects disabled and marked as cached. SpawnDynamicObjects
 * reactivates every copy at the spawner's position and gives each a velocity. Setting reset
 * restores every copy's defaults once on the next Update. The same copies are reused on each spawn
 * call instead of being created again.
 */
using UnityEngine;

public class DynamicSpawner : MonoBehaviour {
	
	public GameObject sourceObject;
	GameObject gameobj;
	
	/// <summary>
	/// Read once in Start to size the arrays; the loops in Update and SpawnDynamicObjects also use
	/// it, so it must not change afterwards.
	/// </summary>
	public int amount = 0;
	public GameObject[] clones= new GameObject[0];
	public DynamicObject[] dynamicObject = new DynamicObject[0];
	public bool reset;
	
	void Awake() {
		gameobj = gameObject;
	}
	
	// Use this for initialization
	void Start () {
		
		clones = new GameObject[amount];
		dynamicObject = new DynamicObject[amount];
		
		for (int i = 0; i < amount; i++) {
			clones[i] = Instantiate(sourceObject, gameobj.transform.position, sourceObject.transform.rotation) as GameObject;
			clones[i].transform.parent = GameObject.Find("ObjectPool").transform;
			dynamicObject[i] = clones[i].GetComponent<DynamicObject>();
			dynamicObject[i].CachedSubObjectsEnabled(false);
			dynamicObject[i].isCached = true;
			clones[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(reset) {
			for (int i = 0; i < amount; i++) {
				dynamicObject[i].SetDefaultProperities();
			}
			reset = false;
		}
	}
	
	public void SpawnDynamicObjects(Vector3 velocity, bool randomize) {
		
		for (int i = 0; i < amount; i++) {
			clones[i].transform.position = gameobj.transform.position;
			dynamicObject[i].CachedSubObjectsEnabled(true);
			clones[i].SetActive(true);
			
			Vector3 randomVelocity = Vector3.zero;
			
			// With randomize set, x and z are uniform in ±velocity and y is between velocity.y and
			// twice that. Example: velocity (2,3,0) gives x in [-2,2], y in [3,6] and z 0.
			if(randomize) {
				randomVelocity = new Vector3(Random.Range(-velocity.x, velocity.x), 
				                             Random.Range(velocity.y, velocity.y*2), 
				                             Random.Range(-velocity.z, velocity.z));
				dynamicObject[i].velocity = randomVelocity;	                                                
			} else {
				dynamicObject[i].velocity = velocity;
			}
		}
	}
}
