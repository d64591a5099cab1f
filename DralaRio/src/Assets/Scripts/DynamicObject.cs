/*
 * Moves an object by translating its transform each FixedUpdate, using its own velocity and
 * gravity, or along a parabolic arc set by SetParabolicCurveParameters. The collision callbacks
 * use BoxCollision to find a contact point, bounce velocity along the contact normal and turn the
 * object toward the surface. A collision may also spawn a surface effect or more objects, shrink
 * the object, or deactivate or destroy it. Cached objects are deactivated and moved back to their
 * start position instead of being destroyed, so SetDefaultProperities can restore the settings
 * captured in Awake for reuse. While objectIsStatic is set, FixedUpdate zeroes velocity and the
 * collision callbacks return at once.
 */
using UnityEngine;

#region DynamicObjectProperties

/// <summary>
/// DynamicObject fills this in Awake from its inspector settings and copies it back in
/// SetDefaultProperities.
/// </summary>
public class DynamicObjectProperties {
	
	public bool useGravity;
	public float gravity;
	public float bounciness;
	public bool bounce;
	public float rotationVelocity;
	
	public DynamicObjectProperties (bool useGravity, float gravity, float bounciness, bool bounce, float rotationVelocity) {
		this.useGravity 		= useGravity;
		this.gravity 			= gravity;
		this.bounciness 		= bounciness;
		this.bounce 			= bounce;
		this.rotationVelocity 	= rotationVelocity;
	}
	
	public DynamicObjectProperties () {
		useGravity 			= true;
		gravity 			= 0;
		bounciness 			= 0;
		bounce				= true;
		rotationVelocity 	= 0;
	}
}

#endregion

public class DynamicObject : MonoBehaviour {
	
	private GameObject gameobj ;
	private DynamicObjectProperties defaultProperties;
	private DynamicSurfaceController dynamicSurfaceController;
	private DynamicSpawner dynamicSpawner;
	
	public bool useGravity;
	public float gravity 				= 10f;
	public Vector3 velocity				= Vector3.zero;
	public bool bounce;
	public float bounciness 			= 1.0f;
	/// <summary>
	/// Contact point chosen by BoxCollision. Zero means no contact, which makes FixedUpdate turn
	/// gravity and free spinning back on; OnCollisionExit resets it to zero.
	/// </summary>
	private Vector3 hitVector			= Vector3.zero;
	private Vector3 hitNormal			= Vector3.zero;
	public Vector3 randomVelocity		= Vector3.zero;
	private Quaternion targetRotation;
	/// <summary>
	/// Update sets this whenever velocity is zero and gravity is off.
	/// </summary>
	public bool objectIsStatic;
	
	public float friction				= 0f;
	
	/// <summary>
	/// Threshold compared with impactMagnitude on collision. At or above it, an object with
	/// destroyOnCollision is removed and an ordinary one spawns a surface effect. At or below it,
	/// an ordinary object is deactivated, so a value exactly equal triggers both.
	/// </summary>
	public float impactVelocity			= 1f;
	
	public bool shrinkOnCollision;
	public bool destroyOnCollision;
	/// <summary>
	/// Length of velocity at the moment of impact, taken before the bounce changes it.
	/// </summary>
	private float impactMagnitude;
	
	private Vector3 randomRotation;
	public float rotationVelocity;
	
	// caching
	public bool isCached;
	/// <summary>
	/// Direct children collected in Awake; CachedSubObjectsEnabled switches them on or off.
	/// </summary>
	private GameObject[] cachedSubObjects = new GameObject[0];
	/// <summary>
	/// Recorded in Start; deactivated objects are moved back here.
	/// </summary>
	private Vector3 startPos = Vector3.zero;
	
	// calculations for parabolic curve
	public bool useParabolicCurve;
	private Vector3 startPoint 		= Vector3.zero;
	private Vector3 endPoint		= Vector3.zero;
	/// <summary>
	/// Progress along the arc, from 0 to 1, advanced by speed per second. For example, speed 2
	/// reaches the 0.99 cutoff in about 0.5 s.
	/// </summary>
	private float vel;
	private float height;
	private float speed;
	/// <summary>
	/// Displacement over the last step: position minus activePoint. On impact during an arc it
	/// becomes the horizontal velocity.
	/// </summary>
	private Vector3 localVelocity	= Vector3.zero;
	private Vector3 activePoint		= Vector3.zero;
	
	
	private void Awake () {
		
		gameobj = this.gameObject;
		
		if (gameobj.GetComponent<DynamicSurfaceController>() != null) {
			dynamicSurfaceController = gameobj.GetComponent<DynamicSurfaceController> ();
		}
		
		if (gameobj.GetComponent<DynamicSpawner>() != null) {
			dynamicSpawner = gameobj.GetComponent<DynamicSpawner>();
		}
		
		// Captured before Start randomizes rotationVelocity, so later restores bring back the
		// inspector value.
		defaultProperties 		= new DynamicObjectProperties (useGravity, gravity, bounciness, bounce, rotationVelocity);
		
		CacheSubGameObjects();
		
	}
	
	private void Start () {
		
		startPos = gameobj.transform.position;
		
		// random rotation
		randomRotation 		= new Vector3(Random.rotation.x, Random.rotation.y, Random.rotation.z);
		// With int arguments the range excludes 25, so this gives 10 to 24.
		rotationVelocity 	= Random.Range (10, 25);
		
	}
	
	private void Update () {
		
		if (velocity == Vector3.zero && useGravity == false) {
			objectIsStatic = true;
		}
	}
	
	private void FixedUpdate () {
		
		// Taken before anything moves this step.
		localVelocity = gameobj.transform.position - activePoint;
					
		// object is moving
		if (useGravity == true) {
			velocity.y -= gravity * Time.deltaTime; // acceleration
		}
		
		// parabolic curve calculations
		if (useParabolicCurve == true) {
			vel += speed * Time.deltaTime;
			
			// Clamp01 keeps the sample from passing endPoint when vel overshoots 1.
			gameobj.transform.position = ParabolicCurve(startPoint, endPoint, height, Mathf.Clamp01(vel));
			
			// After the cutoff, the next step takes the free-motion branch, which resets vel to 0.
			if (vel >= 0.99f) {
				useParabolicCurve = false;
			}
		}
		else {
			vel = 0f;
			
			if (objectIsStatic == true) {
				velocity = Vector3.zero;
				
				// Returning here also skips the activePoint update below.
				return;
			}
			
			// Without a contact point, gravity comes back on.
			if (hitVector == Vector3.zero) {
				useGravity = true;
			}
			
			// Falling speed is capped at the gravity value and rising speed at 100. For example,
			// gravity 10 limits the fall to 10 units/s.
			velocity.y = Mathf.Clamp (velocity.y, -gravity, 100);
			
			gameobj.transform.Translate(new Vector3(velocity.x * Time.deltaTime, velocity.y * Time.deltaTime, velocity.z * Time.deltaTime), Space.World);
			
			// local rotation calculations
			if (hitVector == Vector3.zero) {
				// In the air the object spins about its random axis. In contact it slerps toward
				// targetRotation.
				gameobj.transform.RotateAroundLocal(randomRotation, rotationVelocity * Time.deltaTime);
			}
			else {
				gameobj.transform.rotation = Quaternion.Slerp(gameobj.transform.rotation, targetRotation, rotationVelocity * Time.deltaTime);
			}
		}
		
		// Stored so the next step can compute localVelocity.
		activePoint = gameobj.transform.position;
	}
	
	// Collision
	private void OnCollisionEnter (Collision collision) {
		
		// object is moving
		if (objectIsStatic == true)
			return;
		
		int collisionLayer = 0;
		
		collisionLayer = collision.gameObject.layer;
		
		// Impact speed; for example, velocity (3,-4,0) gives 5.
		impactMagnitude = Vector3.Distance(velocity, Vector3.zero);
		
		// velocity
		Vector3 collisionNormal = collision.contacts[0].normal;
		// X and z keep their values and gain normal*bounciness, but y is replaced. For example,
		// (2,-8,0) on an upward normal with bounciness 5 becomes (2,5,0).
		velocity = new Vector3(velocity.x + (collisionNormal.x * bounciness), (collisionNormal.y * bounciness) , velocity.z + (collisionNormal.z * bounciness));
		
		// friction
		float frictionLocal 	= Mathf.Clamp (1 - friction, 0f, 1f);
		// Only x is damped here. Friction 0.2 scales x by 0.8; friction outside 0..1 is clamped.
		velocity.x 				*= frictionLocal;
		
		
		// ground check
		BoxCollision(gameobj, collision);
		// hitVector cancels out of this sum, so the net effect lifts the object 0.02 units above
		// where it was.
		gameobj.transform.position = hitVector + (gameobj.transform.position - hitVector) + new Vector3(0, 0.02f, 0);
		
		// Rotates the object's up axis onto the first contact's normal.
		targetRotation = Quaternion.FromToRotation(gameobj.transform.up, collision.contacts[0].normal) * gameobj.transform.rotation;
		
		if (bounce == true) {
			// bounce
			bounciness *= frictionLocal;
			rotationVelocity *= 0.5f;
			useGravity = true;
		}
		
		// spawn surface effect
		if (dynamicSurfaceController != null) {
			// constant spawn of effect
			if (destroyOnCollision == true) {
				dynamicSurfaceController.SpawnSurfaceEffect(hitVector, targetRotation);
			}
			// spawn card with enough force when hitting object
			else if (destroyOnCollision == false && impactMagnitude >= impactVelocity || useParabolicCurve == true) {
				// Because && binds tighter than ||, this fires for a hard enough hit on an
				// ordinary object or for any hit during an arc.
				dynamicSurfaceController.SpawnSurfaceEffect(hitVector, targetRotation);
			}
		}
		
		// spawn other predefined objects
		if (dynamicSpawner != null && dynamicSpawner.sourceObject != null) {
			// Runs on every non-static collision while the spawner has a source object.
			dynamicSpawner.SpawnDynamicObjects(randomVelocity, true);
		}
		
		// shrink on collision
		if (shrinkOnCollision == true) {
			// Each hit divides the scale by 1.25: 1 becomes 0.8, then 0.64.
			gameobj.transform.localScale = new Vector3(gameobj.transform.localScale.x / 1.25f, gameobj.transform.localScale.y / 1.25f, gameobj.transform.localScale.z / 1.25f); 
		}
		
		// parabolic curve right after hit
		if (useParabolicCurve == true) {
			// A hit during an arc hands the last step's horizontal motion to velocity and freezes
			// the object.
			velocity 			= new Vector3(localVelocity.x, velocity.y, localVelocity.z);
			useParabolicCurve 	= false;
			objectIsStatic  	= true;
		}
		
		// destroy on collision
		if (destroyOnCollision == true && impactMagnitude >= impactVelocity) {
			// Cached objects are recycled: children off, object inactive, back at startPos.
			if (isCached == true) {
				objectIsStatic  = true;
				CachedSubObjectsEnabled(false);
				gameobj.active  = false;
				gameobj.transform.position = startPos;
			}
			else {
				// Objects that are not cached are destroyed after 0.1 s.
				Object.DestroyObject(gameobj, 0.1f);
			}
		}
		else if (destroyOnCollision == false && impactMagnitude <= impactVelocity) {
			// Soft hits on ordinary objects deactivate them and return them to startPos, whether
			// cached or not.
			objectIsStatic = true;
			CachedSubObjectsEnabled(false);
			gameobj.active = false;
			gameobj.transform.position = startPos;
		}
	}
	
	private void OnCollisionStay (Collision collision) {
		
		// object is moving
		if (objectIsStatic == true)
			return;
		
		// Repeats the contact snap and target rotation on every frame of contact.
		BoxCollision(gameobj, collision);
		gameobj.transform.position = hitVector + (gameobj.transform.position - hitVector) + new Vector3(0, 0.02f, 0);
		
		targetRotation = Quaternion.FromToRotation(gameobj.transform.up, collision.contacts[0].normal) * gameobj.transform.rotation;
		
		// stuck on an object
		velocity.x 			= Mathf.MoveTowards(velocity.x, 0, 0.01f * Time.deltaTime);
		// Together with the x line above, each velocity component and bounciness moves toward zero
		// by only 0.01 per second while contact lasts.
		velocity.y 			= Mathf.MoveTowards(velocity.y, 0, 0.01f * Time.deltaTime);
		velocity.z 			= Mathf.MoveTowards(velocity.z, 0, 0.01f * Time.deltaTime);
		bounciness 			= Mathf.MoveTowards(bounciness, 0, 0.01f * Time.deltaTime);
	}
	
	private void OnCollisionExit (Collision collision) {
		// Clearing the point lets FixedUpdate turn gravity and free spinning back on.
		hitVector = Vector3.zero;
	}
	
	float AddVelocity(float velocity) {
        return velocity;
    }
	
	/// <summary>
	/// Clears hitVector and hitNormal, then checks every contact. A floor contact (dot with up
	/// above 0.9, within about 26°) sets hitVector and turns gravity off. Ceiling and side contacts
	/// (side dot above 0.5, within 60°) set hitVector only. Later contacts overwrite earlier ones.
	/// </summary>
	private void BoxCollision (GameObject gameobj, Collision collision) {
		if (collision.contacts.Length < 1)
			return;
		
		hitVector = Vector3.zero;
		hitNormal = Vector3.zero;
		
		Vector3 normal 	= Vector3.zero;
		Vector3 point	= Vector3.zero;
		
		foreach (ContactPoint contactPoint in collision.contacts) {
			
			normal 		= contactPoint.normal;
			point 		= contactPoint.point;
			
			hitNormal 	= normal;
			
			// Bottom
			if (Vector3.Dot(normal, Vector3.up) > 0.9f) {
				hitVector = point;
				useGravity = false;
			}
			
			// Top
			if (Vector3.Dot(normal, Vector3.up) < -0.9f) {
				hitVector = point;
			}
			
			// Left
			if (Vector3.Dot(normal, -Vector3.right) > 0.5f) {
				hitVector = point;
			}
			
			// Right
			if (Vector3.Dot(normal, Vector3.right) > 0.5f) {
				hitVector = point;
			}
		}
	}
	
	// Other functions
	public void SetDefaultProperities () {
		// Restores the Awake snapshot and raises the DynamicSpawner reset flag. Velocity, scale
		// and position stay as they are.
		useGravity 		= defaultProperties.useGravity;
		gravity 		= defaultProperties.gravity;
		bounciness 		= defaultProperties.bounciness;
		bounce 			= defaultProperties.bounce;
		objectIsStatic 	= false;
		rotationVelocity= defaultProperties.rotationVelocity;
		
		// reset
		vel = 0f;
		if (gameobj.GetComponent<DynamicSpawner>() != null) {
			gameobj.GetComponent<DynamicSpawner>().reset = true;
		}
	}
	
	// return a reflection vector
	private Vector3 Reflection (Vector3 inDirection, Vector3 inNormal) {
		// outDirection = inDirection - 2 * dot(inDirection, inNormal) * inNormal
		inDirection -= 2.0f * Vector3.Dot(inDirection, inNormal) * inNormal;
		
		return inDirection;
	}
	
	/// <summary>
	/// Re-arms the object as a projectile: zero velocity, bounce on, destroyed on a hard enough
	/// hit. Clearing objectIsStatic lets movement and collision handling resume.
	/// </summary>
	public void SetDynamicObjectValues (bool useGravity, float gravity, float bouncePower, float impactVelocity) {
		
		this.useGravity 	= useGravity;
		this.gravity 		= gravity;
		this.velocity 		= Vector3.zero;
		this.bounce 		= true;
		this.bounciness 	= bouncePower;
		this.objectIsStatic = false;
		this.impactVelocity = impactVelocity;
		this.destroyOnCollision = true;
		
	}
	
	/// <summary>
	/// Grandchildren are reported as an error but are not cached; only direct children are.
	/// </summary>
	private void CacheSubGameObjects () {
		
		cachedSubObjects = new GameObject[gameobj.transform.childCount];
		
		for (int i = 0; i < cachedSubObjects.Length; i++) {
			cachedSubObjects[i] = gameobj.transform.GetChild(i).gameObject;
			
			if (cachedSubObjects[i].transform.childCount != 0) {
				Debug.LogError ("Dynamic Objects Support Only 1 Sub Tree");
			}
		}
	}
	
	/// <summary>
	/// When disabling, particle systems are also cleared so they hold no particles when enabled
	/// again.
	/// </summary>
	public void CachedSubObjectsEnabled (bool enabled) {
		
		for (int i = 0; i < cachedSubObjects.Length; i++) {
			cachedSubObjects[i].active = enabled;
			
			if (enabled == false && cachedSubObjects[i].GetComponent<ParticleSystem>() != null) {
				cachedSubObjects[i].GetComponent<ParticleSystem>().Clear();
			}
		}
		
	}
	
	/// <summary>
	/// Starts a new arc at progress 0. Until it ends, FixedUpdate places the object on the curve
	/// and ignores velocity.
	/// </summary>
	public void SetParabolicCurveParameters (Vector3 startPoint, Vector3 endPoint, float height, float speed) {
		this.startPoint = startPoint;
		this.endPoint 	= endPoint;
		this.height 	= height;
		this.speed 		= speed;
		useParabolicCurve 	= true;
		vel = 0f;
	}
	
	/// <summary>
	/// Moves linearly from startPoint to endPoint and adds a sine bump of the given height, which
	/// is zero at both ends and peaks at t = 0.5. For near-level endpoints (y within 0.1) the bump
	/// is straight up: start (0,0,0), end (4,0,0), height 2, t 0.5 gives (2,2,0).
	/// </summary>
	public Vector3 ParabolicCurve (Vector3 startPoint, Vector3 endPoint, float height, float t) {
		// calculations on a flat surface
		if (Mathf.Abs(startPoint.y - endPoint.y) < 0.1f) {
			
			Vector3 travelDirection = endPoint - startPoint;
	        
	        Vector3 flatResult = startPoint + t * travelDirection;
	        flatResult.y += Mathf.Sin(t * Mathf.PI) * height;
	        return flatResult;
		}
		
		// planeCross is the horizontal part of the travel, so normalCross is perpendicular to the
		// vertical plane through the path. heightDirection lies in that plane, perpendicular to
		// the path, and its sign is flipped when the end is higher.
		Vector3 planeNormal = endPoint - startPoint;
        Vector3 planeCross = endPoint - new Vector3(startPoint.x, endPoint.y, startPoint.z);
        Vector3 normalCross = Vector3.Cross(planeNormal, planeCross);
        Vector3 heightDirection = Vector3.Cross(normalCross, planeNormal);
        
        if (endPoint.y > startPoint.y) {
            heightDirection = -heightDirection;
        }
        
        Vector3 result = startPoint + t * planeNormal;
        result += Mathf.Sin(t * Mathf.PI) * height * heightDirection.normalized;
        return result;
	}
}
