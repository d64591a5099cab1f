/*
 * At Start, clones the first prefab in gameObjects at this object's position with the prefab's own
 * rotation and makes the clone a sibling. With followPosition set, the clone tracks this object's
 * position every frame.
 */
using UnityEngine;

public class AttachGameObjects : MonoBehaviour {
	
	public GameObject[] gameObjects = { };
	public bool createAtStart = true;
	public bool followPosition = false;
	private GameObject clone;
	
	public AttachGameObjects() {
		
	}
	
	void Start() {
		if (!createAtStart) return;
		// Needs at least one entry when createAtStart is true.
		clone = Instantiate(gameObjects[0], gameObject.transform.position, gameObjects[0].transform.rotation) as GameObject;
		clone.transform.parent = gameObject.transform.parent;
	}

	void Update() {
		
		if (followPosition && clone != null) {
			clone.transform.position = gameObject.transform.position;
		}
		
	}
}
