/*
 * Holds how the object is activated and, each physics step, moves the optional child to the
 * object's position.
 */
using UnityEngine;

public class ObjectProperties : MonoBehaviour {
	public ObjectActivator objectActivator;
	public Transform child;
	
	public void ApplyObjectProperties(GameObject gameobj, ObjectTrigger objectTrigger)
	{
		if (child != null) child.transform.position = gameobj.transform.position;
	}
	
	private void DestroyGameObject(GameObject gameobj)
	{
		Destroy(gameobj);
	}
}
