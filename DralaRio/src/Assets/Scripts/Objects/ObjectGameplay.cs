/*
 * Handles a trigger-started fall and its landing effects, using the controller, collision and
 * trigger state that ObjectMain passes in each Update. For Trigger objects, the first frame with
 * triggerTrue sets the fall deadline to now plus the controller's fallDelay and enables the rest
 * of the method. After that deadline, gravity turns on if gravity is nonzero and the object is in
 * the air. A bottom collision spawns two surface effects once and then lands the controller.
 */
using UnityEngine;
using DralaRio.TimerEvents;
using DralaRio.Database.Environment;

public class ObjectGameplay : MonoBehaviour {
	
	private TimerClass fallDelay = new TimerClass();
	private SurfaceType surface;
	private bool startEvent;
	private bool gameplayEnabled;
	
	private bool instantiateParticle = true;
	private GameObject particleClone;
	private SurfaceEffects surfaceEffects;
	
	public void InitObjectGameplay()
	{
		// Requires a scene object named System_SurfaceFX that carries a SurfaceEffects component.
		surfaceEffects = GameObject.Find("System_SurfaceFX").GetComponent<SurfaceEffects>();
	}
	
	public void StartObjectGameplay(ObjectController objectController)
	{
		fallDelay = new TimerClass(objectController.fallDelay);
	}
	
	public void ApplyObjectGameplay(GameObject gameobj, ObjectProperties objectProperties, ObjectController objectController, ObjectCollision objectCollision, ObjectTrigger objectTrigger)
	{
		switch (objectProperties.objectActivator)
		{
		case ObjectActivator.Default:
			break;
		case ObjectActivator.Player:
			
			break;
		case ObjectActivator.Trigger:
			if (objectTrigger.triggerTrue && !startEvent)
			{
				fallDelay.waitTime = Time.time + objectController.fallDelay;
				startEvent = true;
				gameplayEnabled = true;
			}
			break;
		}
		
		if (!gameplayEnabled) return;
		
		if (TimerEvents.ApplyNextTime(fallDelay.waitTime, Time.time))
		{
			if (objectController.gravity != 0 && !objectController.onGround) objectController.useGravity = true;
		}
		
		if (objectCollision.collisionBottom)
		{
			if (instantiateParticle)
			{
				InstantiateParticleFX(2, gameobj.transform.position);
				// The second effect sits at the bottom face, y minus half the scale: a y of 3 with
				// a y scale of 2 gives 2.
				InstantiateParticleFX(5, new Vector3(gameobj.transform.position.x, gameobj.transform.position.y - gameobj.transform.localScale.y / 2, gameobj.transform.position.z));
				instantiateParticle = false;
			}
			objectController.ObjectCollisionOnGround();
		}
	}
	
	public void InstantiateParticleFX(int surface, Vector3 vec)
	{
		// surface indexes the SurfaceEffects list, and the prefab's own rotation is kept.
		particleClone = Instantiate(surfaceEffects.surfaceEffects[surface], vec, surfaceEffects.surfaceEffects[surface].transform.rotation) as GameObject;
	}
	
	private void GameLoaded(ObjectMain objectMain, ObjectController objectController, ObjectTrigger objectTrigger)
	{
		// Pressing 9 forces a reload of the defaults and clears the trigger.
		if (Input.GetKeyDown(KeyCode.Alpha9))
		{
			ResetObject(gameObject, objectMain, objectController, true);
			objectTrigger.triggerTrue = false;
		}
	}
	
	private bool ResetObject(GameObject gameobj, ObjectMain objectMain, ObjectController objectController)
	{
		if (objectMain.reset && !gameobj.renderer.isVisible)
		{
			objectController.LoadObjectControllerValues(objectController.defaultValues);
			if (objectController.TestControllerValues())
			{
				gameobj.GetComponent<ObjectMain>().enabled = false;
				objectMain.reset = false;
			}
		}
		return objectMain.reset;
	}
	
	/// <summary>
	/// Returns true while the reloaded values fail the check, and false once they match.
	/// </summary>
	private bool ResetObject(GameObject gameobj, ObjectMain objectMain, ObjectController objectController, bool forceReset)
	{
		if (forceReset)
		{
			objectController.LoadObjectControllerValues(objectController.defaultValues);
			if (objectController.TestControllerValues())
			{
				forceReset = false;
			}
		}
		return forceReset;
	}
}
