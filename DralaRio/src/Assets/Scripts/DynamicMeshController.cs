/*
 * Shows only the model in modelArray at index currentState and hides the rest, switching that
 * index to 1 once the target's TriggerController value drops below 5.
 */
using UnityEngine;

public class DynamicMeshController : MonoBehaviour {
	
	public int currentState;
	public Transform target;
	public Transform[] modelArray = new Transform[0];
	
	private TriggerController triggerController;
	
	private void Awake () {
		if (target != null) triggerController = target.GetComponent<TriggerController>();
	}
	
	private void Start () {
		
	}
	
	private void Update () {
		// With exactly one model, nothing is toggled.
		if (modelArray.Length - 1 == 0) return;
		
		if (target != null && triggerController.value < 5)
			currentState = 1;
		
		for (int i = 0; i < modelArray.Length; i++) {
			if (i == currentState) {
				modelArray[i].renderer.enabled = true;
			}
			else {
				modelArray[i].renderer.enabled = false;
			}
		}
	}
}
