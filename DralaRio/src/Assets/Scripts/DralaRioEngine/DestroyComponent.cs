/*
 * Schedules destruction of its own GameObject after delay seconds, from Update.
 */
using UnityEngine;

public class DestroyComponent : MonoBehaviour {
	
	private GameObject gameobj;
	public float delay;
	
	public DestroyComponent() {
		
	}
	
	void Awake() {
		gameobj = gameObject;
	}
	
	void Update() {
		Object.Destroy(gameobj, delay);
	}
}
