/*
 * In Trigger mode, once the target's TriggerController reports isActive, the z scale grows by 1
 * unit per second with no limit. isEnabled stays true after the trigger turns off, and in other
 * modes it comes only from the inspector.
 */
using UnityEngine;

public class MeshTransform : MonoBehaviour {
	
	public TriggerActivate activator;
	public float velocity;
	public Transform target;
	public bool isEnabled;
	
	private TriggerController triggerController;
	
	private void Start () {
		switch (activator) {
		case TriggerActivate.Trigger:
			triggerController = target.GetComponent<TriggerController>();
			break;
		}
	}
	
	private void Update () {
		switch (activator) {
		case TriggerActivate.Trigger:
			if (triggerController.isActive) {
				isEnabled = true;
			}
			break;
		}
		
		if (isEnabled == false)
			return;
		
		gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z + (1.0f * Time.deltaTime));
	}
}
