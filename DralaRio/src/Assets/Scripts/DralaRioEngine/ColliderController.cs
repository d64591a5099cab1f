/*
 * A MonoBehaviour whose constructor, Start, Update and collision callbacks all have empty bodies.
 */
using UnityEngine;

public class ColliderController : MonoBehaviour {
	
	public ColliderController() {
		
	}
	
	void Start() {
		
	}

	void Update() {
		
	}
	
	private void OnCollisionEnter(Collision collision) {
		
	}
	
	private void OnCollisionExit(Collision collision) {
		
	}
	
}
