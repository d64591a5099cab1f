/*
 * Plays full-screen damage, critical, blinded and death effects on the main camera. Each frame it
 * switches on overlayAction and steps a per-action state machine held in currentAction. Step 0 of
 * each action sets the texture, intensity and blend mode, and later steps animate them. Damage and
 * Blinded return to None by themselves, while Critical and Dead stay until overlayAction is
 * changed from outside. None eases the vignette toward the current lighting's vignetteStrength and
 * resets currentAction.
 */
using UnityEngine;
using DralaRio;
using DralaRio.TimerEvents;

public class OverlayFXController : MonoBehaviour
{
	public OverlayAction overlayAction;
	/// <summary>
	/// This is the step within the active action. Changing overlayAction straight from one action
	/// to another, without passing through None, keeps the old step, so the new action's setup step
	/// is skipped.
	/// </summary>
	public int currentAction;
	
	/// <summary>
	/// Indexed by casting OverlayTexture values to int, so the array order must match that enum.
	/// </summary>
	public	Texture[] overlayTextures = new Texture[0];
	
	CameraController cameraController;

	OverlayFX overlayFXMain;
	OverlayFX overlayFXHUD;
	GrayscaleEffect grayscaleFX;
	Vignetting vignetteFX;

	LightingController lightingSystem;
	
	TimerClass delayTimer = new TimerClass();

	private void Awake()
	{
		// Components are found by object name and cached; a field stays null when its component is
		// absent.
		if( GameObject.Find( "Camera_Target" ).GetComponent<CameraController>() != null )
			cameraController = GameObject.Find("Camera_Target").GetComponent<CameraController>();

		if( GameObject.Find( "Camera_Main" ).GetComponent<OverlayFX>() != null )
			overlayFXMain = GameObject.Find( "Camera_Main" ).GetComponent<OverlayFX>();

		if( GameObject.Find( "Camera_Main" ).GetComponent<GrayscaleEffect>() != null )
			grayscaleFX = GameObject.Find( "Camera_Main" ).GetComponent<GrayscaleEffect>();

		if( GameObject.Find( "Camera_Main" ).GetComponent<Vignetting>() != null )
			vignetteFX = GameObject.Find( "Camera_Main" ).GetComponent<Vignetting>();

		if( GameObject.Find("System_Lighting").GetComponent<LightingController>() != null)
			lightingSystem = GameObject.Find("System_Lighting").GetComponent<LightingController>();

		if( GameObject.Find( "Camera_HUD_Overlay" ).GetComponent<OverlayFX>() != null )
			overlayFXHUD = GameObject.Find( "Camera_HUD_Overlay" ).GetComponent<OverlayFX>();
	}

	void Start()
	{
		// Blinded's step 1 computes its hold deadline as Time.time plus delayTimer.nextTime.
		delayTimer = new TimerClass( 4.0f );
	}
	
	private void Update() 
	{	
		switch( overlayAction )
		{
		case OverlayAction.None:
			OverlayActionNone();
			break;
		
		case OverlayAction.Damage:
			OverlayActionDamage();
			break;
			
		case OverlayAction.Critical:
			OverlayActionCritical();
			break;
			
		case OverlayAction.Blinded:
			OverlayActionBlinded();
			break;

		case OverlayAction.Dead :
			OverlayActionDead();
			break;
		}
	}
	
	void OverlayActionNone()
	{
		overlayFXMain.blendMode = BlendMode.Overlay;
		overlayFXMain.intensity = 0;
		// None runs every frame while idle, so it also keeps grayscale off and the main overlay at
		// zero.
		grayscaleFX.enabled = false;
		
		vignetteFX.intensity = Mathf.MoveTowards( vignetteFX.intensity, lightingSystem.currentLighting.vignetteStrength, 10.0f * Time.deltaTime );

		currentAction = 0;
	}

	void OverlayActionDamage()
	{	
		switch( currentAction )
		{
		case 0:
			// Damage flashes the overlay at 1.5 and fades it at 0.5 per second, taking 3 seconds
			// before returning to None.
			overlayFXMain.texture = overlayTextures[(int)OverlayTexture.Damage];
			overlayFXMain.intensity = 1.5f;
			overlayFXMain.blendMode = BlendMode.Overlay;
		
			currentAction ++;
			break;
		
		case 1:
			overlayFXMain.intensity = Mathf.MoveTowards( overlayFXMain.intensity, 0, 0.5f * Time.deltaTime );
			
			if(overlayFXMain.intensity == 0)
			{
				overlayFXMain.texture = null;
				overlayAction = OverlayAction.None;
				currentAction = 0;
			}
			break;
		
		}
	}
	
	void OverlayActionDead()
	{
		switch( currentAction )
		{
			case 0:
			
				overlayFXMain.texture = overlayTextures[(int)OverlayTexture.Damage];
				overlayFXMain.intensity = 0;
				overlayFXMain.blendMode = BlendMode.Blend;
				
				currentAction ++;
				break;
			
			case 1:
				// Dead eases toward 0.5 and then holds there, with no exit step.
				overlayFXMain.intensity = Mathf.MoveTowards( overlayFXMain.intensity, 0.5f, 0.5f * Time.deltaTime );
				break;
		}
	}
	
	void OverlayActionCritical()
	{
		switch( currentAction )
		{
		case 0:
			overlayFXMain.texture = overlayTextures[(int)OverlayTexture.Damage];
			overlayFXMain.blendMode = BlendMode.Overlay;
			overlayFXMain.intensity = 0.5f;
			
			currentAction ++;
			break;
		
		case 1:
			// Pulses intensity between 0.5 and 1.25, one second each way.
			overlayFXMain.intensity = Mathf.Lerp( 0.5f, 1.25f, Mathf.PingPong( Time.time * 1, 1 ) );
			break;
		}
	}
	
	void OverlayActionBlinded()
	{
		switch( currentAction )
		{
		case 0:
			overlayFXMain.texture = overlayTextures[(int)OverlayTexture.Blinded];
			overlayFXMain.intensity = 0;
			overlayFXMain.blendMode = BlendMode.Blend;
			grayscaleFX.enabled = true;
		
			currentAction ++;
			break;
		
		case 1:
			overlayFXMain.intensity = Mathf.MoveTowards( overlayFXMain.intensity, 0.75f, 1 * Time.deltaTime );

			vignetteFX.intensity = Mathf.MoveTowards( vignetteFX.intensity, 12, 10.0f * Time.deltaTime );

			// Exact float equality works because MoveTowards lands exactly on its target. At rate
			// 1, the overlay reaches 0.75 in 0.75 s.
			if(overlayFXMain.intensity == 0.75f && vignetteFX.intensity == 12)
			{
				delayTimer.waitTime = Time.time + delayTimer.nextTime;
				
				currentAction ++;	
			}
			break;
		
		case 2:
			// Advances when TimerEvents.ApplyNextTime returns true for the stored deadline and the
			// current time.
			if(TimerEvents.ApplyNextTime( delayTimer.waitTime, Time.time ))
				currentAction ++;
				
			break;
								
		case 3:
			overlayFXMain.intensity = Mathf.MoveTowards( overlayFXMain.intensity, 0, 1 * Time.deltaTime );
			
			vignetteFX.intensity = Mathf.MoveTowards( vignetteFX.intensity, lightingSystem.currentLighting.vignetteStrength, 10.0f * Time.deltaTime );
				
			// The target is re-read every frame, so if vignetteStrength changes during the fade,
			// the step waits until the vignette reaches the new value.
			if(overlayFXMain.intensity == 0 && vignetteFX.intensity == lightingSystem.currentLighting.vignetteStrength)
			
				currentAction ++;	
			
			break;
		
		case 4:
			
			// The final step restores the defaults and hands control back to None.
			overlayFXMain.texture = null;
			overlayFXMain.intensity = 0;
			overlayFXMain.blendMode = BlendMode.Overlay;
			grayscaleFX.enabled = false;
			
			overlayAction = OverlayAction.None;
			currentAction = 0;
			break;
		}
	}
}
