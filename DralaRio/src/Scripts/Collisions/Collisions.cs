/*
 * Helpers that read an object's ObjectClass and test how two colliders overlap vertically.
 * CollisionBottom and CollisionTop use bounds to decide whether gameobj landed on the other
 * collider or hit its head on it. Either can optionally snap gameobj to that collider's face.
 */
using UnityEngine;
using DralaRio.Database.Environment;

namespace DralaRio.Collisions
{
	public struct Collisions
	{
		public static ObjectClass GetObjectType (UnityEngine.Collision collision)
		{
			// Objects without an ObjectType report ObjectClass.None.
			if(collision.gameObject.GetComponent<ObjectType>() != null)
			{
				ObjectClass objClass = collision.gameObject.GetComponent<ObjectType>().objectClass;
				return objClass;
			}
			
			return ObjectClass.None;
		}
		
		public static ObjectClass GetObjectType (UnityEngine.Collider collider)
		{
			if(collider.gameObject.GetComponent<ObjectType>() != null)
			{
				ObjectClass objClass = collider.gameObject.GetComponent<ObjectType>().objectClass;
				return objClass;	
			}
			
			return ObjectClass.None;
		}
		
		public static void IgnoreCollision(UnityEngine.Collider collider1, UnityEngine.Collider collider2, bool ignore)
		{
			UnityEngine.Physics.IgnoreCollision(collider1, collider2, ignore);
		}
		
		//Check if a collider is within the surrounds of another
		public static bool CheckInsideCollider(UnityEngine.Collider collider, UnityEngine.Transform transform)
		{
			// Tests the first collider's transform position, not its bounds, against the second's
			// collider bounds in x and y, with the edges inclusive.
			if(collider.transform.position.x >= transform.collider.bounds.min.x)
			{
				if(collider.transform.position.x <= transform.collider.bounds.max.x)
				{
					if(collider.transform.position.y >= transform.collider.bounds.min.y)
					{
						if(collider.transform.position.y <= transform.collider.bounds.max.y)
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		public static bool CollisionBottom(UnityEngine.GameObject gameobj, UnityEngine.Collision collision, bool clip)
		{
			bool jumpSurface = false;
			// Counts as landed when gameobj's bottom is at or below the other's top while its own
			// top and centre stay above that top.
			if(gameobj.collider.bounds.min.y <= collision.collider.bounds.max.y)
			{
				if(gameobj.collider.bounds.max.y > collision.collider.bounds.max.y)
				{
					if(gameobj.collider.bounds.center.y > collision.collider.bounds.max.y)
					{
						// Snaps the position to the other's top plus half of gameobj's height: a
						// top of 2 and a height of 1 give y 2.5.
						if(clip)
							gameobj.transform.position = new UnityEngine.Vector3(gameobj.transform.position.x,
								collision.collider.bounds.max.y + (gameobj.collider.bounds.size.y/2), gameobj.transform.position.z);
					
						jumpSurface = true;
					}
				}
			} 
			else
				jumpSurface = false;
			
			return jumpSurface;
		}
		
		public static bool CollisionTop(UnityEngine.GameObject gameobj, UnityEngine.Collision collision, bool clip)
		{
			bool headCheck = false;
			
			// Counts as head contact when gameobj's top reaches the other's bottom while its own
			// bottom is still below it.
			if(gameobj.collider.bounds.max.y >= collision.collider.bounds.min.y)
			{
				if(gameobj.collider.bounds.min.y < collision.collider.bounds.min.y)
				{
					// Places it under the other's bottom with a 0.05 gap: a bottom of 5 and a
					// height of 1 give y 4.45.
					if(clip)
						gameobj.transform.position = new UnityEngine.Vector3(gameobj.transform.position.x, 
							collision.collider.bounds.min.y - (gameobj.collider.bounds.size.y/2 + 0.05f), gameobj.transform.position.z);
				
					headCheck = true;
				}
			} 
			else
				headCheck = false;
			
			return headCheck;
		}
		
	}
}
