/*
 * Resolves contacts for its own object. While a collision persists, it sorts each contact by its
 * surface normal into bottom, top, left or right. It then sets the matching flag, records the
 * point and the other object, and shifts this object by collisionPrecision along that axis.
 * OnCollisionExit clears all four flags together, so they describe contact with whatever collider
 * was last left. The public flags, hitPoint, hits and activeGameObject are this component's
 * output.
 */
using UnityEngine;

public class CollisionController : MonoBehaviour {
	
	GameObject gameobj;

	/// <summary>
	/// Set in Awake to this object's own CollisionController.
	/// </summary>
	public CollisionController collisionController;
	
	public float collisionPrecision = 0.02f;
	public bool collisionBottom;
	public bool collisionTop;
	public bool collisionLeft;
	public bool collisionRight;
	public Vector3 hitPoint = Vector3.zero;
	public GameObject activeGameObject; 
	public int hits;
	
	void Awake() {
		gameobj = gameObject;
		this.collisionController = gameobj.GetComponent<CollisionController>();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FixedUpdate() {
	}

	void OnCollisionStay(Collision collision) {
		BoxCollision(gameobj, collision);
	}
	
	void OnCollisionExit(Collision collision) {
		collisionBottom = collisionTop = collisionLeft = collisionRight = false;
	}
	
	void BoxCollision(GameObject gameobj, Collision collision) {
		
		// With no contacts, flags, hitPoint and hits keep their previous values.
		if(collision.contacts.Length < 1) { return; }
		
		hits = collision.contacts.Length;
		
		hitPoint = Vector3.zero;
		Vector3 surfaceNormal = Vector3.zero, currentPoint = Vector3.zero;
		activeGameObject = collision.gameObject;
		
		foreach(ContactPoint contacts in collision.contacts) {
				
			surfaceNormal = contacts.normal;
			currentPoint = contacts.point;
			
			#region collisions
			// A dot above 0.9 means the normal is within about 26° of up. Such a normal has a
			// horizontal part below 0.44, so it can't also pass the 0.5 side tests.
			if(Vector3.Dot(surfaceNormal, Vector3.up) > 0.9f) {
				hitPoint = currentPoint;
				
				collisionBottom = true;
				
				// The point terms cancel, so the net effect is to raise the object by
				// collisionPrecision (0.02 by default) for each qualifying contact.
				gameobj.transform.position = currentPoint + (gameobj.transform.position - currentPoint) + new Vector3(0, collisionPrecision, 0);
			}
			
			if(Vector3.Dot(surfaceNormal, Vector3.up) < -0.9f) {
				hitPoint = currentPoint;
				
				collisionTop = true;
				
				gameobj.transform.position = currentPoint + (gameobj.transform.position - currentPoint) + new Vector3(0, -collisionPrecision, 0);
			}
			
			// A normal facing -x means the surface is on the object's right, so the object is
			// pushed toward -x.
			if(Vector3.Dot(surfaceNormal, -Vector3.right) > 0.5f) {
				hitPoint = currentPoint;
				
				collisionRight = true;
				
				gameobj.transform.position = currentPoint + (gameobj.transform.position - currentPoint) + new Vector3(-collisionPrecision, 0, 0);
			}
			
			if(Vector3.Dot(surfaceNormal, Vector3.right) > 0.5f) {
				hitPoint = currentPoint;
				
				collisionLeft = true;
				
				gameobj.transform.position = currentPoint + (gameobj.transform.position - currentPoint) + new Vector3(collisionPrecision, 0, 0);
			}
			#endregion
		}
	}
}
