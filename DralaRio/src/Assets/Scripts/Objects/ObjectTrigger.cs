/*
 * Decides each frame whether the object is triggered by combining the TriggerController components
 * listed in Triggers. It also makes camera-target and listener colliders ignore this object.
 */
using UnityEngine;
using System;
using DralaRio.Transformation;
using DralaRio.Collisions;

public class ObjectTrigger : MonoBehaviour {
	public bool triggerTrue;
	public bool triggerOnce;
	public bool inverseTrigger;
	public GameObject[] Triggers;
	[NonSerialized] public TriggerController[] triggerController;
	
	/// <summary>
	/// Must run before ApplyObjectTriggers. It fills triggerController in Triggers order, and each
	/// entry needs a TriggerController.
	/// </summary>
	public void InitObjectTriggers()
	{
		triggerController = new TriggerController[Triggers.Length];
		for (int i = 0; i < Triggers.Length; i++)
		{
			triggerController[i] = Triggers[i].GetComponent<TriggerController>();
		}
	}
	
	public void ApplyObjectTriggers(GameObject gameobj)
	{
		// Once triggerOnce is set, triggerTrue keeps its current value.
		if (triggerOnce) return;
		
		// s counts satisfied triggers, and triggerTrue becomes true only when s reaches the list
		// length. With two active non-value triggers, s goes 1 then 2 and triggerTrue is set. If
		// the first trigger is inactive, triggerTrue is cleared and the loop stops.
		int s = 0;
		for (int i = 0; i < Triggers.Length; i++)
		{
			if (triggerController[i].triggerAction != TriggerAction.Value)
			{
				if (!triggerController[i].isActive)
				{
					s--;
					if (!triggerOnce) triggerTrue = false;
					break;
				}
				else if (triggerController[i].isActive)
				{
					s++;
				if (!inverseTrigger)
				{
					if (triggerController[i].subTriggers.Length > 0)
					{
						if (triggerController[i].subTriggersTrue) 
						{
							if (s == Triggers.Length) triggerTrue = true;
						}
					}
					else
					{
						if (s == Triggers.Length) triggerTrue = true;
					}
				}
				else if (inverseTrigger && triggerController[i].subTriggers.Length > 0)
				{
					if (!triggerController[i].subTriggersTrue)
		    		{
						if (s == Triggers.Length) triggerTrue = true;
		    		}
				}
				
			}
				
		}
			
			// Always-active value triggers count when their value is 0, and they set triggerTrue
			// directly from the running count.
			if (triggerController[i].triggerActivate == TriggerActivate.Always && triggerController[i].triggerAction == TriggerAction.Value)
			{
				if (triggerController[i].value == 0)
				{
					s++;
				}
				else
				{
					s--;
				}
				
				if (s == Triggers.Length)
				{
					triggerTrue = true;
				}
				else
				{
					triggerTrue = false;
				}
			}
		}
	}
	
	public void ObjectTriggerEnter(GameObject gameobj, Collider collider)
	{
		if (Collisions.GetObjectType(collider) == ObjectClass.CameraTarget)
		{
			Collisions.IgnoreCollision(gameobj.collider, collider, true);
			print ("IGNORE" + Time.time);
		}
		
		if (Collisions.GetObjectType(collider) == ObjectClass.Listener)
		{
			Collisions.IgnoreCollision(gameobj.collider, collider, true);
			print ("IGNORE" + Time.time);
		}
	}
}
