/*
 * Keeps this object's PathFollow disabled from Start until the TriggerController on eventActivator
 * reports isActive, then enables it; this script never disables it again.
 */
using UnityEngine;

public class EventController : MonoBehaviour {

	public Transform eventActivator;
	
	GameObject gameobj;
	PathFollow pathFollow;
	TriggerController eventTrigger;
	
	void Awake() {
		gameobj = gameObject;
		
		if(gameobj.GetComponent<PathFollow>() != null) {
			pathFollow = gameobj.GetComponent<PathFollow>();
		}	
		
		if(eventActivator != null && eventActivator.GetComponent<TriggerController>() != null) {
			eventTrigger = eventActivator.GetComponent<TriggerController>();
		}
	}

	// Use this for initialization
	void Start () {
		
		pathFollow.enabled = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Without an activator the path is never enabled by this script.
		if(eventActivator == null) { return; }
		
		if(eventTrigger.isActive) {
			pathFollow.enabled = true;
		}
	}
}
