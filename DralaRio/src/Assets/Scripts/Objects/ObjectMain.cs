/*
 * Wires an object's sibling components together and forwards Unity callbacks to them. Awake
 * fetches ObjectProperties, ObjectController, ObjectTrigger, ObjectGameplay and ObjectCollision
 * from the same GameObject and initializes them, so each must be present. Update runs the timers,
 * then the triggers, then gameplay, so gameplay sees this frame's triggerTrue. FixedUpdate moves
 * the child to the object's position before the controller moves the object.
 */
using UnityEngine;

public class ObjectMain : MonoBehaviour {
	private ObjectProperties objectProperties;
	private ObjectController objectController;
	private ObjectTrigger objectTrigger;
	private ObjectCollision objectCollision;
	private ObjectGameplay objectGameplay;
	private GameObject gameobj;
	public bool reset = false;
	/// <summary>
	/// When set, Update restores the default positions once and then clears the flag.
	/// </summary>
	public bool loadDefaultProperties = false;
	
	void Awake()
	{
		gameobj = gameObject;
		objectProperties = gameobj.GetComponent<ObjectProperties>();
		objectController = gameobj.GetComponent<ObjectController>();
		objectTrigger = gameobj.GetComponent<ObjectTrigger>();
		objectGameplay = gameobj.GetComponent<ObjectGameplay>();
		objectCollision = gameobj.GetComponent<ObjectCollision>();
		
		objectGameplay.InitObjectGameplay();
		objectController.InitObjectController(gameobj);
		objectTrigger.InitObjectTriggers();
	}
	
	void Start () 
	{
		objectGameplay.StartObjectGameplay(objectController);
	}
	
	void Update () 
	{
		objectController.ApplyObjectControllerUpdate(gameobj);
		objectTrigger.ApplyObjectTriggers(gameobj);
		objectGameplay.ApplyObjectGameplay(gameobj, objectProperties, objectController, objectCollision, objectTrigger);
		if (loadDefaultProperties)
		{
			LoadDefaultProperties();
			loadDefaultProperties = false;
			Debug.Log("Object Default Properties Loaded: " + Time.time);
		}
	}
	
	void FixedUpdate () 
	{
		objectProperties.ApplyObjectProperties(gameobj, objectTrigger);
		objectController.ApplyObjectControllerFixedUpdate(gameobj, objectProperties, objectTrigger);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		objectCollision.ObjectCollisionEnter(gameobj, collision);
	}
	
	void OnCollisionStay(Collision collision)
	{
		objectCollision.ObjectCollisionStay(gameobj, collision);
	}
	
	void OnTriggerEnter(Collider collider)
	{
		objectTrigger.ObjectTriggerEnter(gameobj, collider);
	}
	
	/// <summary>
	/// Re-enables this component and restarts the controller's wait from now.
	/// </summary>
	public void ActivateObject()
	{
		enabled = true;
		objectController.ActivateObjectController();
	}
	
	private void LoadDefaultProperties()
	{
		objectController.LoadDefaultProperties(gameobj);
	}
	
	public void DeActivateObject()
	{
		objectController.LoadDefaultProperties(gameobj);
		gameobj.active = false;
	}
	
	/// <summary>
	/// Reloads the defaults only while the object is off screen. Returns true while the reset is
	/// still pending.
	/// </summary>
	public bool ResetObject()
	{
		if (reset && !gameobj.renderer.isVisible)
		{
			objectController.LoadObjectControllerValues(objectController.defaultValues);
			if (objectController.TestControllerValues())
			{
				reset = false;
			}
		}
		return reset;
	}
}
