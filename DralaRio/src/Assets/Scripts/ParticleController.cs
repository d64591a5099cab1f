/*
 * Drives the ParticleSystem on this object. Each frame the emitter is moved to parent plus offset.
 * Start optionally sets a start rotation and color, then either plays at once (Default) or starts
 * silent for a TriggerController to switch on (Trigger). In Trigger mode, Update hands the
 * trigger's state to SpawnTrigger each frame. With destroyAfterEmission set, the object destroys
 * itself once the system is no longer alive.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour
{
    GameObject gameobj;
    ParticleSystem particleSystem;

    public ParticleActivator activator;
    public ParticleSpawnType spawn;
    public ParticleAction particleAction;

    public Transform trigger;
    public Transform parent;

    public bool inheritRotation;
    public bool destroyAfterEmission;
    public bool startEvent = true;

    public Vector3 offset = new Vector3( 0, 0, 0 );
    public Vector3 startAngle = Vector3.zero;

    bool particleSystemActivated;

    TriggerController triggerController;
    public bool triggerIsActive;
    public bool isActive;
    public Color32 col = new Color32(255, 255, 255, 255);

    public float particleAngle;
    public bool useColor;

    void Awake ()
    {
        gameobj = gameObject;
        particleSystem = gameObject.GetComponent<ParticleSystem>();

        // The TriggerController is looked up only here, so a trigger assigned after Awake is not
        // picked up.
        if(trigger != null) { triggerController = trigger.GetComponent<TriggerController>(); }
    }

	void Start ()
    {
        if(activator == ParticleActivator.Trigger && trigger == null)
        { Debug.LogError( "ParticleController is missing a trigger" ); }

        if(inheritRotation)
        {
            gameobj.transform.eulerAngles = startAngle;
            // particleAngle is capped at 180 and added to the x euler angle; startRotation takes
            // radians, so x 30 with particleAngle 200 gives 30 + 180 = 210 degrees, about 3.67
            // rad.
            if(particleAngle > 180.0f) { particleAngle = 180.0f; }
            particleSystem.startRotation = (gameobj.transform.eulerAngles.x + particleAngle) * Mathf.Deg2Rad;
        }

        if(activator == ParticleActivator.Default)
        {
            particleSystem.playOnAwake = true;
            particleSystem.enableEmission = true;
            particleSystem.Play();
        }
        else if (activator == ParticleActivator.Trigger)
        {
            // Trigger mode starts with emission off and without playing; SpawnTrigger switches it
            // on.
            particleSystem.playOnAwake = false;
            particleSystem.enableEmission = false;
        }

        if(useColor)
        {
            particleSystem.startColor = col;
        }
	}
	
	void Update ()
    {
        ParticleEmitterPosition();

        // Only Trigger mode has per-frame work; Default mode was already started in Start.
        switch (activator)
        {
            case ParticleActivator.Default:
                break;
            case ParticleActivator.Trigger:
                SpawnTrigger();
                break;
        }

        DestroyParticleEmitter();
	}

    // Spawn particle emitter in object without any trigger
    void SpawnDefault()
    {
        switch (spawn)
        {
            case ParticleSpawnType.Once:
                break;
            case ParticleSpawnType.Continuous:
                break;
        }
    }

    // Spawn particle emitter when associated trigger is activated
    void SpawnTrigger()
    {
        // Only the Once spawn type is handled; any other value does nothing in Trigger mode.
        switch (spawn)
        {
            case ParticleSpawnType.Once:

                // Once an Emit burst has fired, this latch stops any further trigger handling for
                // the life of the object.
                if(particleSystemActivated)
                    return;

                // isActive mirrors the trigger each frame and startEvent is re-raised while it is
                // active, so Emission and Play are reapplied on every active frame.
                if(triggerController.isActive)
                {
                    isActive = true;
                    startEvent = true;
                }
                else
                {
                    isActive = false;
                }

                if(isActive && startEvent)
                {
                    switch(particleAction)
                    {
                        case ParticleAction.Emission:
                            particleSystem.enableEmission = true;
                            break;
                        case ParticleAction.Emit:
                            // One burst sized by the emission rate, rounded: a rate of 12.6 emits
                            // 13 particles.
                            particleSystem.Emit( ( Mathf.RoundToInt( particleSystem.emissionRate ) ) );
                            startEvent = false;
                            particleSystemActivated = true;
                            break;
                        case ParticleAction.Play:
                            particleSystem.Play();
                            break;
                    }
                }
                else
                {
                    // When the trigger is inactive, emission is turned off or playback stopped;
                    // Emit mode has nothing to undo.
                    switch(particleAction)
                    {
                        case ParticleAction.Emission:
                            particleSystem.enableEmission = false;
                            break;
                        case ParticleAction.Emit:
                            break;
                        case ParticleAction.Play:
                            particleSystem.Stop();
                            break;
                    }
                }
                
                break;
        }
    }

    // Set ParticleEmitter position
    void ParticleEmitterPosition()
    {
        if(parent != null)
        {
            transform.position = parent.transform.position + offset;
        }
    }

    // Destroy this GameObject after emission
    void DestroyParticleEmitter()
    {
        // IsAlive is false once the system is neither emitting nor holding live particles; only
        // then, and only with destroyAfterEmission set, is the object destroyed.
        if(!particleSystem.IsAlive() && destroyAfterEmission)
        {
            Destroy(gameObject);
        }
    }
}
