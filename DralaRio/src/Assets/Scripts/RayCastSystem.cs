/*
 * Probes around a GameObject's collider with short rays and records what touches each side. Each
 * Raycast method places its origins on the collider's bounds at the object's z, and rotates its
 * directions by the object's transform. On a hit, it stores the hit object's ObjectClass and
 * transform in a fixed slot of objClass and objArray and raises a flag. The slots are 0 bottom, 1
 * top, 2 left, 3 right, 4 straight right and 5 straight left. On a miss, a raised flag is dropped
 * and its slot is reset to None and null.
 */
using UnityEngine;
using DralaRio.Database.Environment;


public class RayCastSystem : MonoBehaviour {
	
	/// <summary>
	/// Holds the last ObjectType read by GetType and is kept out of serialization.
	/// </summary>
	[System.NonSerialized]
	public ObjectType Class;
	
	public bool leftray = false;
	public bool rightray = false;
	public bool topray = false;
	public bool bottomray = false;
	
	public bool leftraystr = false;
	public bool rightraystr = false;
	
	/// <summary>
	/// Each method writes a fixed index from 0 to 5, so both arrays need at least six entries.
	/// </summary>
	public ObjectClass[] objClass = new ObjectClass[6];
	public Transform[] objArray = new Transform[6];
	
	
	/// <summary>
	/// Throws when the hit object has no ObjectType, so every collider these rays can reach needs
	/// one.
	/// </summary>
	public ObjectClass GetType(RaycastHit hit)
	{
		Class = hit.transform.gameObject.GetComponent<ObjectType>();
		if (Class == null) 
		{ 
			throw new System.NullReferenceException("ObjectType is missing from the object"); 
		}
		return Class.objectClass;
	}

	public void RaycastDown(GameObject gameobj, float distance)
	{
		RaycastHit hit;
		// The origins sit at the bottom-left and bottom-right corners, 0.1 above the bottom. The
		// left one casts right-down and the right one casts left-down, so the two rays cross below
		// the collider.
		Vector3 frontVector = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.min.y + 0.1f, gameobj.transform.position.z);
		Vector3 backVector = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.min.y + 0.1f, gameobj.transform.position.z);
		
		//Raycast to the left and right
		Vector3 leftDir = gameobj.transform.TransformDirection(new Vector3(-distance, -distance, 0.0f));
		Vector3 rightDir = gameobj.transform.TransformDirection(new Vector3(distance, -distance, 0.0f));
		
		// The || casts the second ray only when the first misses, and hit holds whichever ray
		// struck something. A direction such as (d, -d) points at 45 degrees, and Raycast caps the
		// length at distance.
		if(Physics.Raycast(frontVector, rightDir, out hit, distance) || Physics.Raycast(backVector, leftDir, out hit, distance))
		{
			Debug.DrawRay(frontVector, rightDir, Color.green);
			Debug.DrawRay(backVector, leftDir, Color.green);
			
			if(hit.transform != null) 
			{ 
				objClass[0] = GetType(hit);
				objArray[0] = hit.transform;
				
				 bottomray = true;
			}
		}
		else
		{
			// Clearing only while the flag is set resets the slot once per lost contact, not on
			// every frame.
			if(bottomray)
			{
				bottomray = false;
				objClass[0] = ObjectClass.None;
				objArray[0] = null;
			}
		}
    }
	
	public void RaycastTop(GameObject gameobj, float distance)
	{
		RaycastHit hit;
		// Mirrors RaycastDown at the top edge: the two corner rays cross upward above the
		// collider.
		Vector3 frontVector = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.max.y - 0.1f, gameobj.transform.position.z);
		Vector3 backVector = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.max.y - 0.1f, gameobj.transform.position.z);
		
		//Raycast to the left and right
		Vector3 leftUp = gameobj.transform.TransformDirection(new Vector3(-distance, distance, 0.0f));
		Vector3 rightUp = gameobj.transform.TransformDirection(new Vector3(distance, distance, 0.0f));
		
		if(Physics.Raycast(frontVector, rightUp, out hit, distance) || Physics.Raycast(backVector, leftUp, out hit, distance))
		{
			Debug.DrawRay(frontVector, rightUp, Color.yellow);
			Debug.DrawRay(backVector, leftUp, Color.yellow);
			
			if(hit.transform != null) 
			{ 
				objClass[1] = GetType(hit);
				objArray[1] = hit.transform;
				
				topray = true;
			}
		}
		else
		{
			if(topray)
			{
				topray = false;
				objClass[1] = ObjectClass.None;
				objArray[1] = null;
			}
		}
    }
	
	public void RaycastLeft(GameObject gameobj, float distance)
	{
		RaycastHit hit;
		// The origins are at the top-left and bottom-left. The top ray points down and the bottom
		// ray points up, so together they sweep the left side.
		Vector3 frontVector = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.max.y - 0.1f, gameobj.transform.position.z);
		Vector3 backVector = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.min.y + 0.1f, gameobj.transform.position.z);
		
		// The fixed -0.5 x offset makes the angle depend on distance: distance 1 aims at (-0.5,
		// ±1), which is steeply up or down.
		Vector3 leftUp = gameobj.transform.TransformDirection(new Vector3(-0.5f, distance, 0.0f));
		Vector3 leftDown = gameobj.transform.TransformDirection(new Vector3(-0.5f, -distance, 0.0f));
		
		if(Physics.Raycast(frontVector, leftDown, out hit, distance) || Physics.Raycast(backVector, leftUp, out hit, distance))
		{
			Debug.DrawRay(frontVector, leftDown, Color.red);
			Debug.DrawRay(backVector, leftUp, Color.red);
			
			if(hit.transform != null) 
			{ 
				objClass[2] = GetType(hit);
				objArray[2] = hit.transform;
				
				leftray = true;
			}
		}
		else
		{
			if(leftray)
			{
				leftray = false;
				objClass[2] = ObjectClass.None;
				objArray[2] = null;
			}
		}
    }
	
	public void RaycastRight(GameObject gameobj, float distance)
	{
		RaycastHit hit;
		// Mirrors RaycastLeft on the right edge.
		Vector3 frontVector = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.max.y - 0.1f, gameobj.transform.position.z);
		Vector3 backVector = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.min.y + 0.1f, gameobj.transform.position.z);
		
		Vector3 rightUp = gameobj.transform.TransformDirection(new Vector3(0.5f, distance, 0.0f));
		Vector3 rightDown = gameobj.transform.TransformDirection(new Vector3(0.5f, -distance, 0.0f));
		
		if(Physics.Raycast(frontVector, rightDown, out hit, distance) || Physics.Raycast(backVector, rightUp, out hit, distance) )
		{
			Debug.DrawRay(frontVector, rightDown, Color.blue);
			Debug.DrawRay(backVector, rightUp, Color.blue);
			
			if(hit.transform != null) 
			{ 
				objClass[3] = GetType(hit);
				objArray[3] = hit.transform;
				
				rightray = true;
			}
		}
		else
		{
			if(rightray)
			{
				rightray = false;
				objClass[3] = ObjectClass.None;
				objArray[3] = null;
			}
		}
    }
	
	public void RaycastRightStr(GameObject gameobj, float distance)
	{
		RaycastHit hit;
		// Casts a single horizontal ray of length distance from the midpoint of the right edge.
		Vector3 frontVector = new Vector3(gameobj.collider.bounds.max.x, gameobj.collider.bounds.center.y, gameobj.transform.position.z);
		
		Vector3 right = gameobj.transform.TransformDirection(new Vector3(distance, 0.0f, 0.0f));
		
		if(Physics.Raycast(frontVector, right, out hit, distance))
		{
			Debug.DrawRay(frontVector, right, Color.blue);
			
			if(hit.transform != null) 
			{ 
				objClass[4] = GetType(hit);
				objArray[4] = hit.transform;
				
				rightraystr = true;
			}
		}
		else
		{
			if(rightraystr)
			{
				rightraystr = false;
				objClass[4] = ObjectClass.None;
				objArray[4] = null;
			}
		}
    }
	
	public void RaycastLeftStr(GameObject gameobj, float distance)
	{
		RaycastHit hit;
		// Does the same as RaycastRightStr from the midpoint of the left edge, writing slot 5.
		Vector3 frontVector = new Vector3(gameobj.collider.bounds.min.x, gameobj.collider.bounds.center.y, gameobj.transform.position.z);
		
		Vector3 left = gameobj.transform.TransformDirection(new Vector3(-distance, 0.0f, 0.0f));
		
		if(Physics.Raycast(frontVector, left, out hit, distance))
		{
			Debug.DrawRay(frontVector, left, Color.red);
			
			if(hit.transform != null) 
			{ 
				objClass[5] = GetType(hit);
				objArray[5] = hit.transform;
				
				leftraystr = true;
			}
		}
		else
		{
			if(leftraystr)
			{
				leftraystr = false;
				objClass[5] = ObjectClass.None;
				objArray[5] = null;
			}
		}
    }
}
