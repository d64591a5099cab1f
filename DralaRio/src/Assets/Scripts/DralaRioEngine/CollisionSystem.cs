/*
 * Resolves overlap between an object's collider and one it touched by comparing their world-space
 * bounds and snapping the object's position to the touching face. The Check methods set the public
 * collisionTop and collisionBottom flags, which nothing here clears; the CollisionOn methods
 * return the result instead. Offsets use half the collider size, so the transform position is
 * taken as the centre of the bounds.
 */
using UnityEngine;

public class CollisionSystem : MonoBehaviour {
	
	[System.NonSerialized] public string collisionInfo = null;
	[System.NonSerialized] public ObjectType Class;
    public bool collisionTop = false;
	public bool collisionBottom = false;
	
	public CollisionSystem() {
		
	}
	
	/// <summary>
	/// Reads the ObjectType component of the touched object, throwing when it is absent, and stores
	/// its objectClass as text.
	/// </summary>
	public void GetType(Collision collision) {
		
		Class = collision.gameObject.GetComponent<ObjectType>();
		
		if (Class == null) {
			throw new System.NullReferenceException("ObjectType is missing from the object");
		}
		
		collisionInfo = "" + (Class.objectClass);
		
	}
	
	/// <summary>
	/// Our bottom is below their top while our top is above it, so we stand on them. With their top
	/// at 2.0 and our height 1.0, the centre is set to 2.5.
	/// </summary>
	public void CheckCollisionDown(Collision collision, GameObject gameobj) {

		if (gameobj.collider.bounds.min.y < collision.collider.bounds.max.y) {
			if (gameobj.collider.bounds.max.y > collision.collider.bounds.max.y) {
				collisionBottom = true;
				gameobj.transform.position = new Vector3(gameobj.transform.position.x, (collision.collider.bounds.max.y + (gameobj.collider.bounds.size.y / 2)), gameobj.transform.position.z);
			}
		}
	}
	
	public bool CollisionOnBottom(Collision collision, GameObject gameobj) {
		
		bool CollisionBottom = false;
		
		if (gameobj.collider.bounds.min.y < collision.collider.bounds.max.y) {
			if (gameobj.collider.bounds.max.y > collision.collider.bounds.max.y) {
				gameobj.transform.position = new Vector3(gameobj.transform.position.x, (collision.collider.bounds.max.y + (gameobj.collider.bounds.size.y / 2)), gameobj.transform.position.z);
				CollisionBottom = true;
			} else {
				CollisionBottom = false;
			}
		}
		
		// Also false when our bottom is not below their top.
		return CollisionBottom;
	}
	
	/// <summary>
	/// Hit from below: our top reaches their bottom while our bottom is under it. With preventclip,
	/// the object is pushed an extra 0.1 below.
	/// </summary>
	public void CheckCollisionUp(Collision collision, GameObject gameobj, bool preventclip) {

		if (gameobj.collider.bounds.max.y >= collision.collider.bounds.min.y) {
			if (gameobj.collider.bounds.min.y < collision.collider.bounds.min.y) {
				collisionTop = true;
				if (preventclip) {
					gameobj.transform.position = new Vector3(
						gameobj.transform.position.x, 
						(collision.collider.bounds.min.y - (gameobj.collider.bounds.size.y / 2)) - 0.1f, 
						gameobj.transform.position.z
					);
				}
			}
		}
	}
	
	/// <summary>
	/// Same test as CheckCollisionUp, but with a strict comparison, a 0.05 gap and no flag.
	/// </summary>
	public bool CollisionOnTop(Collision collision, GameObject gameobj) {
		
		bool CollisionTop = false;
		
		if (gameobj.collider.bounds.max.y > collision.collider.bounds.min.y) {
			if (gameobj.collider.bounds.min.y < collision.collider.bounds.min.y) {
				gameobj.transform.position = new Vector3(gameobj.transform.position.x, (collision.collider.bounds.min.y - (gameobj.collider.bounds.size.y / 2)) - 0.05f, gameobj.transform.position.z);
				CollisionTop = true;
			} else {
				CollisionTop = false;
			}
		}
		
		return CollisionTop;
	}
	
	/// <summary>
	/// Our left edge is inside their right side, our bottom is under their centre (so a body
	/// standing on top is not pushed), and our right edge is past theirs. The object is then moved
	/// flush against their right face.
	/// </summary>
	public void CheckCollisionLeft(Collision collision, GameObject gameobj) {
		
		if (gameobj.collider.bounds.min.x < collision.collider.bounds.max.x) {
			if (gameobj.collider.bounds.min.y < collision.collider.bounds.center.y) {
				if (gameobj.collider.bounds.max.x > collision.collider.bounds.max.x) {
					gameobj.transform.position = new Vector3((collision.collider.bounds.max.x + (gameobj.collider.bounds.size.x / 2)), gameobj.transform.position.y, gameobj.transform.position.z);
				}
			}
		}
	}
	
	/// <summary>
	/// Mirror of CheckCollisionLeft, placing the object flush against their left face.
	/// </summary>
	public void CheckCollisionRight(Collision collision, GameObject gameobj) {

		if (gameobj.collider.bounds.max.x > collision.collider.bounds.min.x) {
			if (gameobj.collider.bounds.min.y < collision.collider.bounds.center.y) {
				if (gameobj.collider.bounds.min.x < collision.collider.bounds.min.x) {
					gameobj.transform.position = new Vector3((collision.collider.bounds.min.x - (gameobj.collider.bounds.size.x / 2)), gameobj.transform.position.y, gameobj.transform.position.z);
				}
			}
		}
	} 

	public void CheckCollision(Collision collision, GameObject gameobj, bool preventclip) {
		
    }

}
