using UnityEngine;

public class Follower : MonoBehaviour {

	
	public GameObject target;
	
	void Awake () {
	
		// A scene object named "Player" must exist when this wakes.
		target = GameObject.Find("Player");
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
		// Only x follows the target, while y and z stay fixed.
		transform.position  = new Vector3(target.transform.position.x, transform.position.y, transform.position.z);
	
	}
}
