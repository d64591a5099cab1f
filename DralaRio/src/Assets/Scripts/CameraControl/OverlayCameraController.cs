/*
 * Each frame casts a ray along world +Z from this object and, on a hit, logs the hit object's name
 * and draws a one-unit debug ray.
 */
using UnityEngine;

public class OverlayCameraController : MonoBehaviour {
	
	public OverlayCameraController() {

	}
	
	void Start() {
		
	}
	
	void Update() {
		
		RaycastHit hit;
		
		if (Physics.Raycast(transform.position, Vector3.forward, out hit)) {
			
			if (hit.transform == null) {
				return;
			}
			
			Debug.Log(hit.transform.name);
			
			Debug.DrawRay(transform.position, Vector3.forward, Color.red);
		}
		
	}

}
