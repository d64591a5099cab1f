/*
 * Sorts a collision's contacts by normal direction into bottom, top, left and right flags, for
 * callers that pass collisions through ObjectCollisionEnter or ObjectCollisionStay. On the first
 * floor contact it moves the given object to 2 units above the contact point and makes its
 * rigidbody kinematic.
 */
using UnityEngine;

public class ObjectCollision : MonoBehaviour {
	
	private GameObject gameobj;
	
	public bool collisionBottom;
	public bool collisionTop;
	public bool collisionLeft;
	public bool collisionRight;
	
	public void ObjectCollisionEnter (GameObject gameobj, Collision collision) {
		CollisionTest(gameobj, collision, collision.contacts, true);
	}
	
	public void ObjectCollisionStay (GameObject gameobj, Collision collision) {
		CollisionTest(gameobj, collision, collision.contacts, true);
	}
	
	private void CollisionTest (GameObject gameobj, Collision collision, ContactPoint[] contactPoints, bool fixPosition) {
		if (contactPoints.Length < 1)
			return;
		
		Vector3 normal 	= Vector3.zero;
		Vector3 point	= Vector3.zero;
		bool bottom		= false;
		// Top and side flags are rebuilt on each call. collisionBottom carries over, so the snap
		// happens only when a floor contact follows a call without one.
		collisionTop = collisionLeft = collisionRight = false;
			
		foreach (ContactPoint contactPoint in contactPoints) {
				
			normal 		= contactPoint.normal;
			point 		= contactPoint.point;
			
			// Bottom
			if (Vector3.Dot(normal, Vector3.up) > 0.9f) {
				bottom = true;
				if (collisionBottom == false) {
					gameobj.transform.position = new Vector3(gameobj.transform.position.x, point.y + 2f, gameobj.transform.position.z);
					gameobj.rigidbody.isKinematic = true;
					collisionBottom = true;
				}
			}
			
			// Top
			if (Vector3.Dot(normal, Vector3.up) < -0.9f) {
				collisionTop = true;
			}
			
			// Left
			if (Vector3.Dot(normal, -Vector3.right) > 0.5f) {
				// A normal facing -x sets collisionRight, and one facing +x sets collisionLeft.
				collisionRight = true;
			}
			
			// Right
			if (Vector3.Dot(normal, Vector3.right) > 0.5f) {
				collisionLeft = true;
			}
		}
		collisionBottom = bottom;
	}
}
