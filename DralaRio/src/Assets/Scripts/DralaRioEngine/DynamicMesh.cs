/*
 * Animates a thrown piece that falls, bounces on the ground a limited number of times and then
 * removes itself. Start randomizes the spin and the initial force. Update spins the piece and
 * advances its vertical velocity with gravity, and FixedUpdate moves it in world space.
 * OnCollisionEnter resets that velocity on each ground hit with a smaller bounce, and the count of
 * ground hits also scales down every later randomization.
 */
using UnityEngine;
using DralaRio.Collisions;
using DralaRio.Force;
using DralaRio.TimerEvents;

public class DynamicMesh : MonoBehaviour {

    private GameObject gameobj;
    public GameObject model;
    public GameObject damageCollider = null;
    public int bounceTimes;
    public float bouncePower;
    /// <summary>
    /// Number of ground hits so far; it also divides the bounce power and the random offsets.
    /// </summary>
    private int counter = 0;
    public float gravity = 0.0f;
    /// <summary>
    /// Vertical speed, started from force.y.
    /// </summary>
    private float velocity = 0.0f;

    private bool useGravity = true;
    private bool randomizeForce = false;
    public float waitTime = 0.0f;
    private float nextTime = 0.0f;
    public Vector3 force = new Vector3(0, 0, 0);
    public Vector3 direction = new Vector3(0, 0, 0);
    public Vector3 randomForce = new Vector3(0, 0, 0);
    public Vector3 rotation = new Vector3(0, 0, 0);
    public Vector3 randomRotation = new Vector3(0, 0, 0);

    public bool useRotation = true;

    private bool waitFor = true;
	
	void Awake() {
		gameobj = gameObject;
	}

    void Start() {

        useGravity = true;

        if (useRotation) {
            Vector3 rot = RandomizeVector3(randomRotation);
            rotation += rot;
        }

        randomizeForce = RandomForceTrue();

        if (randomizeForce) {
            force += RandomizeVector3(randomForce);
        }

        velocity = force.y;
        nextTime = TimerEvents.InitTimer(waitTime);
    }

    void Update() {

        if (useRotation) {
            // Angles are rotation times seconds since start, so rotation acts as degrees per
            // second.
            gameobj.transform.eulerAngles = new Vector3(rotation.x * Time.time, rotation.y * Time.time, rotation.z * Time.time);
        }

        if (!useGravity) {
            waitFor = TimerEvents.ApplyTimer(waitFor, Time.time, nextTime);
        }

		// Runs every frame, even after landing; the frame's gravity step and -gravity are passed
		// to Force.ApplyGravity.
		velocity = Force.ApplyGravity(velocity, gravity * Time.deltaTime, -gravity);
		
    }

    void FixedUpdate() {

        Vector3 v = new Vector3(
            direction.x * bouncePower,
            direction.y * bouncePower,
            direction.z * bouncePower);

        if (useGravity) {

            // Horizontal motion uses force.x and force.z and vertical motion uses velocity, all
            // per second in world space.
            gameobj.transform.Translate(
                new Vector3(
                force.x * Time.deltaTime,
                velocity * Time.deltaTime,
                force.z * Time.deltaTime),
            Space.World);
        }

        gameobj.transform.position = new Vector3(
            gameobj.transform.position.x,
            gameobj.transform.position.y,
            gameobj.transform.position.z);

    }

    void OnCollisionEnter(Collision collision) {

        CollisionTest(gameobj, collision, collision.contacts);

        if (Collisions.GetObjectType(collision) == ObjectClass.Ground) {
            if (damageCollider != null) {
                damageCollider.GetComponent<TriggerController>().isActive = true;
            }

            counter++;

            // With bouncePower 10, the bounces launch at 10, 5 and about 3.33. With bounceTimes 0,
            // the first landing ends the motion.
            if (counter <= bounceTimes) {

                velocity = 0;
                velocity += bouncePower / counter;

                if (randomizeForce) {
                    // Replaces the force rather than adding to it, using offsets already divided
                    // by counter.
                    force = RandomizeVector3(randomForce);
                }

                if (useRotation) {
                    Vector3 rot = RandomizeVector3(randomRotation);
                    rotation += rot;
                }

            } else {
                // Only the first call after the last bounce sets the wait deadline, because
                // useGravity is cleared below.
                if (useGravity) {
                    nextTime = Time.time + waitTime;
                }

                velocity = 0;
                useGravity = false;
                useRotation = false;
                force = new Vector3(0, 0, 0);
                DeleteGameObject();
            }
        }
    }

    /// <summary>
    /// Each component is drawn from [-v, v] and divided by counter once the piece has landed, so
    /// randomForce.x 6 with counter 2 gives x in [-3, 3].
    /// </summary>
    Vector3 RandomizeVector3(Vector3 vec) {
        float x = Random.Range(-vec.x, vec.x);
        float y = Random.Range(-vec.y, vec.y);
        float z = Random.Range(-vec.z, vec.z);

        if (counter > 0) {
            x /= counter;
            y /= counter;
            z /= counter;
        }

        return new Vector3(x, y, z);
    }

    void DeleteGameObject() {
        Object.Destroy(this.gameObject, 1);
    }

    void IgnoreCollisions(Collision collision) {
        if (Collisions.GetObjectType(collision) == ObjectClass.Listener) {
            Collisions.IgnoreCollision(collision.collider, gameObject.collider, true);
        }
        if (Collisions.GetObjectType(collision) == ObjectClass.CameraTarget) {
            Collisions.IgnoreCollision(gameObject.collider, collision.collider, true);
        }
    }

    bool RandomForceTrue() {
        if (randomForce.x != 0 || randomForce.y != 0 || randomForce.z != 0) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Leaves direction set to the normal of the last contact point; with no contacts it is
    /// unchanged.
    /// </summary>
    void CollisionTest(GameObject gameobj, Collision collision, ContactPoint[] contactPoints) {

        if (contactPoints.Length < 1) {
            return;
        }

        Vector3 norm = Vector3.zero;
        Vector3 point = Vector3.zero;

        foreach (ContactPoint contact in contactPoints) {
            norm = contact.normal;
            point = contact.point;
            direction = norm;
        }
    }

}
