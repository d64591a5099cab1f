/*
 * Sends an effect object homing toward the "Player" object each time a TriggerController turns
 * active. Speed and turn rate ramp up from zero. On arrival the object either destroys itself or
 * jumps back to its start pose. Update detects the trigger's rising edge to raise startEvent once
 * per activation; while that flag is set it steers, moves and enables the optional particle
 * systems and trail, and arrival switches them off and resets the ramps.
 */
using UnityEngine;

public class ParticleFX_Follow : MonoBehaviour
{
    GameObject gameobj;
    GameObject target;

    Vector3 startPosition = Vector3.zero;
    Vector3 startRotation = Vector3.zero;
    public bool startEvent;

    public float velocity = 25.0f;
    public float velocityDamp;
    float rawVelocity;

    float rawRotation;
    public float rotationVelocity = 20.0f;
    public float rotationDamp;
    public bool destroyAfterFinished;

    public GameObject trigger;
    TriggerController triggerController;
    public bool eventTriggered;

    public GameObject[] customTransforms = new GameObject[0];
    ParticleSystem[] pSystem = new ParticleSystem[2];

    TrailRenderer trailRenderer;

    void Awake ()
    {
        gameobj = gameObject;
        target = GameObject.Find("Player");

        if(trigger != null) { triggerController = trigger.GetComponent<TriggerController>(); }

        // When customTransforms is not empty it needs at least three entries: particle systems on
        // the first two and a TrailRenderer on the third.
        if(customTransforms.Length != 0)
        {
            pSystem[0] = customTransforms[0].GetComponent<ParticleSystem>();
            pSystem[1] = customTransforms[1].GetComponent<ParticleSystem>();
            trailRenderer = customTransforms[2].GetComponent<TrailRenderer>();
        }
    }

	void Start ()
    {
        startPosition = gameobj.transform.position;
        startRotation = gameobj.transform.eulerAngles;

        if( pSystem[0] != null ) { pSystem[0].enableEmission = false; }
        if( pSystem[1] != null ) { pSystem[1].enableEmission = false; }
	}

	void Update ()
    {
        // startEvent is raised only on the trigger's rising edge; eventTriggered is cleared on the
        // falling edge so the next activation can fire again.
        if(triggerController != null && triggerController.isActive && !eventTriggered) { startEvent = true; eventTriggered = true; }
        else if(triggerController != null && !triggerController.isActive && eventTriggered) { eventTriggered = false; }

	    if(!startEvent)
	        return;

	      // Lerp velocity
	      if(rawVelocity < 90.0f)
	        rawVelocity += 90.0f * ( 1.0f - velocityDamp ) * Time.deltaTime;

	      else
	        rawVelocity = 90.0f;

	      // Lerp velocity for lerp over time
	      float lerpVelocity = Mathf.Sin( rawVelocity * Mathf.Deg2Rad );


	      // Measured before this frame's move, so the arrival check below uses the position from
	      // the start of the frame.
	      Vector3 relativePos = target.transform.position - gameobj.transform.position;
	      Quaternion newRelativeRotation = Quaternion.LookRotation( relativePos, Vector3.left );

	      // Lerp rotation
	      if(rawRotation < 90.0f)
	        rawRotation += 90.0f * ( 1.0f - rotationDamp ) * Time.deltaTime;

	      else
	        rawRotation = 90.0f;

	      // Lerp rotation for lerp over time
	      float lerpRotation = rawRotation / 90.0f;

	      // Rotate
	      gameobj.transform.rotation = Quaternion.Slerp(gameobj.transform.rotation, newRelativeRotation, lerpRotation * rotationVelocity * Time.deltaTime);

	       // Localspace forward movement
	       gameobj.transform.Translate(Vector3.forward * (velocity * lerpVelocity) * Time.deltaTime);

	      // Get distance
	      float dist = relativePos.sqrMagnitude;

	      foreach( ParticleSystem part in pSystem) { if(part != null) { part.enableEmission = true; } }
	      if(trailRenderer != null) { trailRenderer.enabled = true; }

	        // Check distance
	      if(dist < 2.50f)
	      {
	        if(destroyAfterFinished)
	          Destroy(gameobj, 2.50f);
	        else
	        {
	        gameobj.transform.position = startPosition;
	        gameobj.transform.eulerAngles = startRotation;
	        }

	        foreach( ParticleSystem part in pSystem) { if(part != null) { part.enableEmission = false; } }
	        if(trailRenderer != null) { trailRenderer.enabled = false; }

	        // The ramps reset so the next activation starts again from standstill.
	        rawVelocity = 0f;
	        rawRotation = 0f;
	        startEvent = false;
	      }
	}
}
