/*
 * Fades this object's light in and out as the object named Camera_Target comes within the
 * configured distance, checked each LateUpdate through the Base helpers. Awake caches the
 * references; Start records the authored intensity and switches the light off, unless useDistance
 * is false.
 */
using UnityEngine;
using DralaRio;
using DralaRio.Base;

public class DynamicLightController : MonoBehaviour
{
	private GameObject gameobj;
	private GameObject target;

	public float distance;
	public bool useDistance = true;
	public bool useFade = true;

	private float defaultIntensity;
		
	private void Awake()
	{
		gameobj = gameObject;

		target = GameObject.Find( "Camera_Target" );
	}
		
	private void Start()
	{	
		// Start runs after Awake, so gameobj is already set. The authored intensity is stored
		// before it is zeroed, so later fades can scale back to it.
		defaultIntensity = gameobj.light.intensity;
		
		gameobj.light.intensity = 0.0f;
		gameobj.light.enabled = false;

		if( !useDistance )
		{
			gameobj.light.intensity = defaultIntensity;
			gameobj.light.enabled = true;
		}
	}
	
	void LateUpdate()
	{
		if( !useDistance )
			return;

		if( !Base.CheckDistance ( gameobj.transform, target.transform, distance ) )
		{	
			if( light.enabled )
			{
				gameobj.light.intensity = Mathf.Lerp( gameobj.light.intensity, 0.0f, 2.0f * Time.deltaTime );
			}
			else
				gameobj.light.intensity = 0.0f;
					
			// Lerp with factor 2*deltaTime only approaches zero, so this 0.05 cutoff is what
			// finally turns the light off.
			if( gameobj.light.intensity <= 0.05f )
				gameobj.light.enabled = false;

		}
		else
		{
			gameobj.light.enabled = true;
			
			float dist = 0.0f;

			dist = Base.GetDistance( gameobj.transform, target.transform );
			
			if( useFade )
			{	
				// The target is defaultIntensity scaled by Base.NormalizeDistance of the range and
				// the current distance, and the Lerp eases toward it rather than jumping.
				float intensity = defaultIntensity * Base.NormalizeDistance( distance, dist );

				gameobj.light.intensity = Mathf.Lerp( gameobj.light.intensity, intensity, 2.0f * Time.deltaTime );
			}
			else
			{
				gameobj.light.intensity = defaultIntensity;
			}
		}
	}
}
