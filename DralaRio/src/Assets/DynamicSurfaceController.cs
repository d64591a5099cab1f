/*
 * Spawns particle prefabs at a hit point according to the surface type set in the inspector. The
 * prefabs come from the SurfaceEffects array on the System_SurfaceFX object. Awake must run before
 * SpawnSurfaceEffect is called, because it resolves both that array and the FXPool object that
 * every spawned effect is parented under. The array is indexed by casting SurfaceFX values to int,
 * so its order must match that enum.
 */
using UnityEngine;
using DralaRio;
using DralaRio.Base;

public class DynamicSurfaceController : MonoBehaviour
{
	public SurfaceType surfaceType;
	public bool spawnEffect;

	SurfaceEffects surfaceEffects;
	GameObject fxPool;
							
	private void Awake()
	{
		fxPool = GameObject.Find( "FXPool" );
		surfaceEffects = GameObject.Find ( "System_SurfaceFX" ).GetComponent<SurfaceEffects>();
	}
	
	private void Update()
	{
		if( spawnEffect )
			spawnEffect = false;
	}
	
	public void SpawnSurfaceEffect( Vector3 position, Quaternion rotation )
	{	
		GameObject newFX = null;
		
		// facing points the effect's forward axis straight up along world Y, whatever the caller's
		// rotation. Acid, Flame_Burst and the first Point_250 effect use it, while Dark_Goo uses
		// the rotation passed in.
		Quaternion facing = Quaternion.LookRotation( Vector3.up );
		
		switch( surfaceType )
		{
			// None spawns nothing and leaves newFX null.
			case SurfaceType.None:
				break;
			
			case SurfaceType.Acid:
			
				newFX = Instantiate ( 
					surfaceEffects.surfaceEffects[(int)SurfaceFX.Acid_Victim], 
					position, 
					facing ) as GameObject;
				
				newFX.transform.parent = fxPool.transform;
				
				break;
			
			case SurfaceType.Dark_Goo:
				
				newFX = Instantiate ( 
					surfaceEffects.surfaceEffects[(int)SurfaceFX.Ink_Black_Goo], 
					position, 
					rotation ) as GameObject;
				
				newFX.transform.parent = fxPool.transform;
								
				// A second goo layer goes 1.5 units above the hit point with the same rotation.
				newFX = Instantiate ( 
					surfaceEffects.surfaceEffects[(int)SurfaceFX.Ink_Black_Goo_2], 
					position + new Vector3( 0,1.5f, 0 ), 
					rotation ) as GameObject;
				
				newFX.transform.parent = fxPool.transform;

				break;
				
			case SurfaceType.Flame_Burst:
			
				facing = Quaternion.LookRotation( Vector3.up );
				
				newFX = Instantiate ( 
					surfaceEffects.surfaceEffects[(int)SurfaceFX.Fire02_Burnt], 
					position, 
					facing ) as GameObject;

				// Each of the three fire prefabs is expected to carry a ParticleController. Only
				// the burnt mark inherits rotation; the sparks and smoke do not.
				ParticleController pControl = newFX.GetComponent<ParticleController>();
				
				pControl.inheritRotation = true;
				
				newFX.transform.parent = fxPool.transform;
				
				newFX = Instantiate ( 
					surfaceEffects.surfaceEffects[(int)SurfaceFX.Fire02_Sparks_Burst], 
					position, 
					facing ) as GameObject;
				
				ParticleController pControl3 = newFX.GetComponent<ParticleController>();
				
				pControl3.inheritRotation = false;

				newFX.transform.parent = fxPool.transform;

				newFX = Instantiate ( 
					surfaceEffects.surfaceEffects[(int)SurfaceFX.Fire02_Smoke_Bursts], 
					position, 
					facing ) as GameObject;
				
				ParticleController pControl4 = newFX.GetComponent<ParticleController>();
				
				pControl4.inheritRotation = false;

				newFX.transform.parent = fxPool.transform;

				break;
			
			case SurfaceType.Point_250:
				
				newFX = Instantiate ( 
					surfaceEffects.surfaceEffects[(int)SurfaceFX.Point_Spawn_Elemental], 
					position, 
					facing ) as GameObject;
				
				newFX.transform.parent = fxPool.transform;

				// The circle keeps the rotation authored on its prefab, not facing or the caller's
				// rotation.
				newFX = Instantiate ( 
				surfaceEffects.surfaceEffects[(int)SurfaceFX.Circle_01], 
				position, 
				surfaceEffects.surfaceEffects[(int)SurfaceFX.Circle_01].transform.rotation ) as GameObject;
				
				newFX.transform.parent = fxPool.transform;
			
				break;
		}
	}
}
