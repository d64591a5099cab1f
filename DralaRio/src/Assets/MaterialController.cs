/*
 * Animates a material's intensity on a sprite, a mesh or a particle system once an event starts,
 * either by closeness to the object named Player or by a timed ramp toward max. Everything is
 * gated by useScript. Awake caches the references and the original color, and Start sets intensity
 * to min. Update starts the event when the optional trigger's TriggerController reports isActive.
 * It then writes intensity to the material or toggles particle emission, and scrolls a glow
 * offset.
 */
using UnityEngine;
using DralaRio;
using DralaRio.Base;

public class MaterialController : MonoBehaviour
{
	public IntensityObjectType intensityObject;
	public MaterialIntensityType intensityType;
	public float min;
	public float max = 1;
	
	public float speed = 1;
	/// <summary>
	/// This is compared against a squared distance in CalculateNormalizedDistance, so 250 covers
	/// about 15.8 world units.
	/// </summary>
	public float _distance = 250;
	
	public float UVspeed = 1;
	
	private float intensity;
		
	private ParticleSystem particleSystem;
	
	private GameObject target;
	private GameObject gameobj;
	
	private Color col;
	private float distance;
	
	private float random;
	private float outDist;
		

	private float offsetX;
	private float offsetY;
	
	/// <summary>
	/// When false, Awake, Start and Update all return at once.
	/// </summary>
	public bool useScript = false;
	public bool startEvent = false;
	public bool fadeInOut = false;
	
	public GameObject trigger;
	private TriggerController triggerController;
		

	private void Awake()
	{
		if( !useScript )
			return;

		gameobj = gameObject;
		
		if(GameObject.Find ( "Player" ) != null )
			target = GameObject.Find ( "Player" );
		else
			Debug.LogError("Player cannot found");
		
		if(trigger != null)
			triggerController = trigger.GetComponent<TriggerController>();
		
		switch( intensityObject )
		{
		case IntensityObjectType.Sprite:
			// The tint is captured once so that later writes change only alpha and keep the
			// authored RGB.
			col = transform.renderer.material.GetColor( "_TintColor" );
			break;
		
		case IntensityObjectType.Object:
			
			break;
						
		case IntensityObjectType.Particle:
			particleSystem = GetComponent<ParticleSystem>();
			
			col = particleSystem.startColor;
			break;
		}
	}
	
	void Start() 
	{
		if( !useScript )
			return;

		random = Random.Range( 0.0f , 255.0f ) / 255.0f;
	
		intensity = min;
		
		switch( intensityObject )
		{	
		case IntensityObjectType.Sprite:
			gameobj.renderer.material.SetColor( "_TintColor", new Color( col.r, col.g, col.b, intensity ) );
			break;
		
		case IntensityObjectType.Object:
			break;
		
		case IntensityObjectType.Particle:
		
			break;
		}
	}
	
	private void Update() 
	{
		if( !useScript )
			return;
		
		// startEvent latches: nothing here clears it, so the effect keeps running after the
		// trigger deactivates.
		if(triggerController != null && triggerController.isActive == true)
			startEvent = true;
		
		if( !startEvent )
			return;
		
		if(intensityType == MaterialIntensityType.Distance)
		{
			float dist = CalculateNormalizedDistance( _distance );
			
			// Intensity moves at most speed per second toward dist*max. For example, with max 1
			// and closeness 0.4, it heads for 0.4.
			intensity = Mathf.MoveTowards( intensity, dist * max, speed * Time.deltaTime );
			
			// With fadeInOut, reaching closeness 0.99 switches to Default mode for good and snaps
			// intensity to max, so the branch below takes over.
			if(fadeInOut == true && dist >= 0.99f)
			{
				intensityType = MaterialIntensityType.Default;
				intensity = max;	
			}
		}
		else if(intensityType == MaterialIntensityType.Default || intensityType == MaterialIntensityType.Trigger)
		{
			if(fadeInOut == true)
			{
				// Intensity ramps up to max, and then max is set to min so that later frames ramp
				// back down. After that, max equals min and the value stays there.
				if(intensity != max)
					intensity = Mathf.MoveTowards( intensity, max, speed * Time.deltaTime );
				else if(intensity == max)
					max = min;
			}
			else
				intensity = Mathf.MoveTowards( intensity, max, speed * Time.deltaTime );
		}

		
		switch( intensityObject )
		{
		
		case IntensityObjectType.Sprite:
			
			gameobj.renderer.material.SetColor( "_TintColor", new Color( col.r, col.g, col.b, intensity ) );
			
			break;
		
		case IntensityObjectType.Object:
			
			gameobj.renderer.material.SetFloat( "_BlendStrength", intensity );
			
			gameobj.renderer.material.SetTextureOffset( "_GlowTex", new Vector2( offsetX, offsetY ) );
			break;
			
		case IntensityObjectType.Particle:
			
			// For particles, intensity is only an on/off switch for emission above 0.01; their
			// color is untouched.
			if( intensity > 0.01f )
				particleSystem.enableEmission = true;
			else
				particleSystem.enableEmission = false;
			break;
		}
		
		{
			// Offsets update for every object type, but only the Object case writes them to
			// _GlowTex, using the previous frame's values.
			offsetY -= UVspeed * Time.deltaTime;
			
			offsetX = Mathf.PingPong( Time.time / 10, 1 );
			
			offsetX *= UVspeed;
			
			ClampUVCoords();
		}
	}	
	
	private float LerpIntensity( float intensity, ref float min, ref float max, float speed, bool loop )
	{
		intensity = Mathf.MoveTowards( intensity, max, speed * Time.deltaTime );
		
		if( intensity == max && loop == true)
			Base.SwapValues( ref min, ref max );
	
		return intensity;
	}
	
	private float LerpIntensity( float intensity, ref float min, float max, float speed )
	{
		intensity = Mathf.MoveTowards( intensity, max, speed * Time.deltaTime );
		return intensity;
	}
	
	/// <summary>
	/// Measures squared distance in the XY plane only, clamps it to maxDistance and inverts it, so
	/// 1 means on the target and 0 means at or beyond the range. For example, maxDistance 250 and a
	/// squared distance of 100 give (250-100)/250 = 0.6.
	/// </summary>
	private float CalculateNormalizedDistance( float maxDistance )
	{	
		Vector3 _target = new Vector3( target.transform.position.x, target.transform.position.y, 0 );
		
		Vector3 _gameobj = new Vector3( gameobj.transform.position.x, gameobj.transform.position.y, 0 );
		
		distance = ( _target - _gameobj ).sqrMagnitude;
		
		distance = Mathf.Clamp( distance, 0, maxDistance );
		distance = maxDistance - distance;
		distance /= maxDistance;
		distance = Mathf.Clamp01( distance );

		return distance;
	}
	
	
	/// <summary>
	/// Resets each offset to 0 once its magnitude exceeds 1.
	/// </summary>
	private void ClampUVCoords()
	{
		if( Mathf.Abs( offsetY ) > 1 )
			offsetY = 0;
		
		if( Mathf.Abs( offsetX ) > 1 )
			offsetX = 0;

	}
}
