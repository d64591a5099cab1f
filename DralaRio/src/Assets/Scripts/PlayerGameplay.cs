/*
 * Applies the player's game rules on each ApplyPlayerGameplay call: damage, timed status effects,
 * shooting, water movement, energy drain, death, and save or load requests. Other scripts mostly
 * talk to it by setting public flags such as takeDamage, playerIsOnFire, playerIsBlinded or
 * savePlayer, and ApplyPlayerGameplay reads and clears them. Each call first refreshes the status
 * timers, then applies damage and status ticks, shooting, water physics and finally the death
 * check, so damage dealt in a call is seen by the death check of the same call. InitPlayerGameplay
 * must run first because the damage, overlay and particle code use the components it looks up.
 * Particle effects come from a SurfaceEffects prefab list and are tilted by hitPointAngle, the
 * surface normal angle that PlayerShoot records.
 */
using UnityEngine;
using DralaRio.Gameplay;
using DralaRio.Game;
using DralaRio.Database;
using DralaRio.TimerEvents;
using DralaRio.Database.Environment;


public class PlayerGameplay : MonoBehaviour
{
	private DralaRio.Game.Systems systems = new DralaRio.Game.Systems();

	/// <summary>
	/// Set from outside; PlayerExitWater compares it with DamageType.Slow to decide whether leaving
	/// water keeps the slowed speed.
	/// </summary>
	public DralaRio.Database.DamageType 		damageType;
	/// <summary>
	/// Paces repeated takeDamage hits: damageTime is the next time a hit may land, and every
	/// applied hit moves it one damageInterval ahead.
	/// </summary>
	private DamageTimer 						defaultDamageTimer 		= new DamageTimer(string.Empty, true, 2.5f, 2.0f, 1);
	/// <summary>
	/// The fire, poison and slowdown timers share one pattern: waitForDamage blocks a tick until
	/// damageTime, and damageCounter counts ticks for DamageCounter.
	/// </summary>
	private DamageTimer 						fireDamageTimer 		= new DamageTimer();
	private DamageTimer 						poisonDamageTimer 		= new DamageTimer();
	private DamageTimer 						slowdownTimer 			= new DamageTimer();
	public DralaRio.Database.Environment.SurfaceType	surface;
	public GameObject							projectile;
	/// <summary>
	/// Holds the last projectile made by InstantiateProjectile; each new spawn replaces the
	/// reference.
	/// </summary>
	private GameObject							clone;
	private OverlayFXController					overlayFXController;
	private ProjectileProperties				projectileProperties;

	private	SurfaceEffects						surfaceEffects;

	/// <summary>
	/// Request flags set by other scripts together with defaultDamage: instantDamage applies the
	/// damage on the next call, while takeDamage waits for defaultDamageTimer. Both flags are
	/// cleared once the damage lands.
	/// </summary>
	public bool takeDamage 						= false;
	public bool instantDamage 					= false;

	public int defaultDamage 					= 0;
	public bool playerPushObject 				= false;
	/// <summary>
	/// Status flags; each stays true until its DamageCounter cycle completes or
	/// PlayerGameplayDefaultValues clears it.
	/// </summary>
	public bool playerIsPoisoned 				= false;
	public bool playerIsOnFire 					= false;
	public bool	playerSlowDown					= false;
	/// <summary>
	/// Set by PlayerEnterWater and cleared by PlayerExitWater; while it is true, ApplyPlayerInWater
	/// runs on every call.
	/// </summary>
	public bool playerIsInWater 				= false;
	public bool playerIsDrowning				= false;
	/// <summary>
	/// One-shot flag: it switches the overlay to Blinded on the next call and is cleared straight
	/// after.
	/// </summary>
	public bool playerIsBlinded					= false;

	/// <summary>
	/// Paces the timed energy drain of equipment whose drainEnergy is 2.
	/// </summary>
	private TimerClass energyUsageTimer 		= new TimerClass(5.0f);
	/// <summary>
	/// Set by PlayerShootController when a shot fires, then read and cleared by PlayerShoot within
	/// the same call.
	/// </summary>
	public bool playerShoot 					= false;
	/// <summary>
	/// Drowning uses waitTime as the time of the next hit: it is set 5 seconds ahead when the head
	/// first goes under and 2 seconds ahead after each hit.
	/// </summary>
	private TimerClass drownDamageTimer			= new TimerClass(1.0f);// damageTimer (slot 9 animated texture)
	/// <summary>
	/// waitTime holds the earliest time of the next shot and nextTime the gap between shots;
	/// InitTimerEvent replaces this instance.
	/// </summary>
	public TimerClass shootTimer 				= new TimerClass();

	/// <summary>
	/// Handed to PlayerControllerSaveValues whenever SaveState runs.
	/// </summary>
	public Vector3 savepointLocation 			= Vector3.zero;

	/// <summary>
	/// Set by StartPlayerGameplay and cleared by the first Fire2 press, which is the only press
	/// that pushes the first shot one interval back.
	/// </summary>
	public bool startEvent 						= false;

	private GameObject							particleFX;
	/// <summary>
	/// Surface normal angle in degrees from the last shot's nearest hit. Every particle effect
	/// spawned here is rotated by it, including the blood effects, which reuse whatever angle the
	/// last shot left.
	/// </summary>
	public float 								hitPointAngle;

	/// <summary>
	/// Only the value 1 does anything in ApplyPlayerPowerUps; 0 and all other values spawn nothing.
	/// </summary>
	public int selectedPowerUp 					= 0;
	public GameObject 							powerup01_gameobj;

	public bool 								powerup_01 = false;

	/// <summary>
	/// One-shot requests: ApplyPlayerGameplay runs SaveState or LoadState and clears the flag in
	/// the same call. If both flags are set, the save runs before the load.
	/// </summary>
	public bool									savePlayer;
	public bool									loadPlayer;


	/// <summary>
	/// Finds scene objects by name. Must run before ApplyPlayerGameplay or InstantiateParticleFX,
	/// because both use these two components directly.
	/// </summary>
	public void InitPlayerGameplay()
	{
		surfaceEffects = GameObject.Find ("System_SurfaceFX").GetComponent<SurfaceEffects> ();
		overlayFXController = GameObject.Find("Camera_Target").GetComponent<OverlayFXController>();
	}
	
	/// <summary>
	/// Seeds the status and shot timers, then arms startEvent so that the first Fire2 press delays
	/// the opening shot.
	/// </summary>
	public void StartPlayerGameplay()
	{
		InitTimerEvent ();
		startEvent = true;
	}
	
	/// <summary>
	/// The order matters: timers are refreshed before damage so the waitForDamage flags match
	/// Time.time, and the death check comes after damage so a fatal hit is handled in the same
	/// call.
	/// </summary>
	public void ApplyPlayerGameplay(GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger playerTrigger,  PlayerInventory playerInventory, PlayerRaycast playerRaycast, PlayerAnimation playerAnimation, PlayerSound playerSound, LightingController lightingSystem, GameController gameController)
	{
		ApplyTimerEvent ();

		// Damage and status ticks stop once health is exactly zero.
		if(playerProperties.currentValues.health != 0)	
		{
			ApplyPlayerDamage (gameobj, playerProperties, playerController, playerTrigger, damageType);
		}

		if(playerProperties.EnergyManagement())
		{
			EnergyManagementSystem (playerProperties, playerController, playerInventory);
		}

		// Shooting needs the player off a vertical ladder, above the water surface, alive and with
		// input enabled. PlayerShoot runs right after, so it sees any playerShoot flag set in this
		// call.
		if(!playerTrigger.ladderVerticalTrue && !playerTrigger.underWaterSurface && playerProperties.currentValues.health != 0 && playerController.controllerEnabled)
		{
			PlayerShootController(playerProperties, playerController, playerTrigger, playerSound);
			PlayerShoot(gameobj, playerProperties, playerController, playerRaycast);
		}

		// Sound event codes are plain integers stored on PlayerSound; a jump press without Fire2
		// held sets code 21.
		if(Input.GetButtonDown("Jump") && playerController.jump && !Input.GetButton("Fire2"))
		{
			playerSound.currentSoundEvent = 21;
		}

		if(playerTrigger.ladderVerticalTrue && !playerController.jump)
		{
			playerSound.currentSoundEvent = 30;
		}

		if(playerIsInWater)
		{
			// Below the surface, a shot sound code 50 left over from PlayerShootController is
			// reset to 0.
			if(playerTrigger.underWaterSurface && playerSound.currentSoundEvent == 50)		
			{
				playerSound.currentSoundEvent = 0;
			}

			ApplyPlayerInWater(gameobj, playerProperties, playerController, playerTrigger);
		}
		else
		{
			// Out of water, gravity returns to the default and both water wave emitters are
			// switched off on every call.
			playerController.playerControllerCurrentValues.gravity = playerController.playerControllerDefaultValues.gravity;

			playerProperties.customTransforms[6].GetComponent<ParticleSystem>().enableEmission = false;
			playerProperties.customTransforms[7].GetComponent<ParticleSystem>().enableEmission = false;
		}

		ApplyPlayerDied(gameobj, playerProperties, playerController, playerAnimation, playerSound, gameController);

		if(savePlayer)
		{
			SaveState(gameobj, playerProperties, playerController, playerTrigger, playerInventory);
			savePlayer = false;
		}

		if(loadPlayer)
		{
			LoadState(gameobj, playerProperties, playerController, playerTrigger, playerInventory);
			loadPlayer = false;
		}
	}


	/// <summary>
	/// Reloads the controller values with the same arguments LoadState uses, without touching
	/// properties, trigger or inventory.
	/// </summary>
	public void PlayerDied (GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger trigger)
	{
		playerController.PlayerControllerLoadValues(gameobj, true, false);
	}
	
	// Checks the Player Damage Only!
	private void ApplyPlayerDamage(GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger playerTrigger, DralaRio.Database.DamageType damageType)
	{
		// Instant hit: it lands regardless of defaultDamageTimer, and the timer is then pushed one
		// interval ahead so a takeDamage hit right after must wait. Example: a hit at t = 10 with
		// a damageInterval of 2 leaves damageTime at 12.
		if (instantDamage && playerProperties.currentValues.health != 0)
		{
			playerProperties.currentValues.health = Gameplay.CalculateDamage(playerProperties.currentValues.health, defaultDamage);
			defaultDamage = 0;

			// Blood Waves from hitted point
			InstantiateParticleFX (3, gameobj.transform.position);

			// Blood Spray
			InstantiateParticleFX(19, gameobj.transform.position, new Color32(50, 0, 0, 255));

			// The damage flash never replaces the Blinded overlay.
			if(overlayFXController.overlayAction != OverlayAction.Blinded)
			{
				overlayFXController.overlayAction = OverlayAction.Damage;
				overlayFXController.currentAction = 0;
			}

			defaultDamageTimer.damageTime = Time.time + defaultDamageTimer.damageInterval;
			instantDamage = false;
			takeDamage = false;
		}

		// Timed hit: takeDamage stays true and defaultDamage stays pending until ApplyNextTime on
		// damageTime lets the hit through; damageTime then moves one interval ahead.
		if(takeDamage && playerProperties.currentValues.health != 0)
		{
			if(TimerEvents.ApplyNextTime(defaultDamageTimer.damageTime, Time.time))
			{
				defaultDamageTimer.damageTime = Time.time + defaultDamageTimer.damageInterval;
				playerProperties.currentValues.health = Gameplay.CalculateDamage(playerProperties.currentValues.health, defaultDamage);
				defaultDamage = 0;

				// Blood Waves from hitted point
				InstantiateParticleFX (3, gameobj.transform.position);

				// Blood Spray
				InstantiateParticleFX(19, gameobj.transform.position, new Color32(50, 0, 0, 255));

				if(overlayFXController.overlayAction != OverlayAction.Blinded)
				{
					overlayFXController.overlayAction = OverlayAction.Damage;
					overlayFXController.currentAction = 0;
				}

				takeDamage = false;
			}
		}
		else if(playerProperties.currentValues.health == 1)
		{
			if(overlayFXController.overlayAction == OverlayAction.None)
			{
				overlayFXController.overlayAction = OverlayAction.Critical;
				overlayFXController.currentAction = 0;
			}
		}
		else if(playerProperties.currentValues.health != 1)
		{
			if(overlayFXController.overlayAction == OverlayAction.Critical)
			{
				overlayFXController.overlayAction = OverlayAction.None;
				overlayFXController.currentAction = 0;
			}
		}

		// Blinded replaces any overlay except itself, and the flag is used up here.
		if(playerIsBlinded)
		{
			if(overlayFXController.overlayAction != OverlayAction.Blinded)
			{
				overlayFXController.currentAction = 0;
				overlayFXController.overlayAction = OverlayAction.Blinded;
			}

			playerIsBlinded = false;
		}


		// Poison Status
		if(playerIsPoisoned)
		{
			if(!poisonDamageTimer.waitForDamage)
			{
				playerProperties.currentValues.health = Gameplay.CalculateDamage(playerProperties.currentValues.health, 1);

				if(DamageCounter(8, poisonDamageTimer))
				{
					playerIsPoisoned = false;
				}

				NextTimerEvent(poisonDamageTimer);
			}

			Debug.Log ("PlayerIsPoisoned: \nWaitFor: " + poisonDamageTimer.waitForDamage + "\nInterval: " + poisonDamageTimer.damageInterval + "\nTime: " + poisonDamageTimer.damageTime + "\nCounter: " + poisonDamageTimer.damageCounter);
		}


		// On Fire Status
		if(playerIsOnFire)
		{
			if(!fireDamageTimer.waitForDamage)
			{
				playerProperties.currentValues.health = Gameplay.CalculateDamage(playerProperties.currentValues.health, 2);

				if(DamageCounter(3, fireDamageTimer))
				{
					playerIsOnFire = false;
				}

				NextTimerEvent(fireDamageTimer);
			}

			Debug.Log ("PlayerIsOnFire: \nWaitFor: " + fireDamageTimer.waitForDamage + "\nInterval: " + fireDamageTimer.damageInterval + "\nTime: " + fireDamageTimer.damageTime + "\nCounter: " + fireDamageTimer.damageCounter);
		}

		// Speed is forced to 2 on every call while slowed. After 5 ticks, speed returns to 5 on an
		// active ladder, or to the default otherwise.
		if(playerSlowDown)
		{
			playerController.playerControllerCurrentValues.speed = 2.0f;

			if(!slowdownTimer.waitForDamage)
			{
				if(DamageCounter(5, slowdownTimer))
				{
					if(playerTrigger.currentTriggerValues.ladderActive)
					{
						playerController.playerControllerCurrentValues.speed = 5.0f;
					}
					else
					{
						playerController.playerControllerCurrentValues.speed = playerController.playerControllerDefaultValues.speed;
					}
					playerSlowDown = false;
				}

				NextTimerEvent(slowdownTimer);
			}
			Debug.Log ("PlayerSlowDown: \nWaitFor: " + slowdownTimer.waitForDamage + "\nInterval: " + slowdownTimer.damageInterval + "\nTime: " + slowdownTimer.damageTime + "\nCounter: " + slowdownTimer.damageCounter);
		}

		// The renderer on custom transform 8 shows only while drowning. Hits of 1 damage are gated
		// by ApplyNextTime on waitTime: going under at t = 10 sets waitTime to 15 in
		// ApplyPlayerInWater, and a hit at 15 moves it to 17.
		if(playerIsDrowning)
		{
			playerProperties.customTransforms[8].transform.GetComponent<Renderer>().enabled = true;
			if (TimerEvents.ApplyNextTime(drownDamageTimer.waitTime, Time.time))
			{
				drownDamageTimer.waitTime = Time.time + 2.0f;
				playerProperties.currentValues.health = Gameplay.CalculateDamage(playerProperties.currentValues.health, 1);

				if (overlayFXController.overlayAction != OverlayAction.Blinded)
				{
					overlayFXController.overlayAction = OverlayAction.Damage;
					overlayFXController.currentAction = 0;
				}
			}
		}
		else
		{
			playerProperties.customTransforms[8].transform.GetComponent<Renderer>().enabled = false;
		}

	}

	// In the case the object's damage is equal to 1 ('hitstyle')
	public void PlayerTakeDamage(PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger playerTrigger, DralaRio.Database.DamageType _damageType)
	{
		if(_damageType == DralaRio.Database.DamageType.Default)
		{
			playerProperties.currentValues.health = Gameplay.CalculateDamage(playerProperties.currentValues.health, 1);
			NextTimerEvent(defaultDamageTimer);
		}
	}
	
	// Condition Methods
	public int CalculateConditionTime(string condition)
	{
		switch(condition)
		{
		case "Fire":
			if(playerIsOnFire)
			{
				return 3 - fireDamageTimer.damageCounter + 1;
			}
			break;
		case "Poison":
			if(playerIsPoisoned)
			{
				return 8 - poisonDamageTimer.damageCounter + 1;
			}
			break;
		case "Slow":
			if(playerSlowDown)
			{
				return 5 - slowdownTimer.damageCounter + 1;
			}
			break;
		}

		return 0;
	}
	
	/// <summary>
	/// Counts ticks up to cycle and returns true on the tick that finds the counter already at
	/// cycle, resetting it to 1 for the next run. Cycle 3 from 1: false (now 2), false (now 3),
	/// true (back to 1).
	/// </summary>
	private bool DamageCounter(int cycle, DamageTimer damageTimer)
	{
		if(damageTimer.damageCounter < cycle)
		{
			damageTimer.damageCounter++;
			return false;
		}

		damageTimer.damageCounter = 1;
		return true;
	}

	/// <summary>
	/// Holding Fire3 with a raycast target slows the player to 2; releasing Fire3 restores the
	/// default speed and drops the target.
	/// </summary>
	private void ApplyPlayerPushObject(PlayerProperties playerProperties, PlayerController playerController, PlayerRaycast playerRaycast)
	{
		if(Input.GetButton("Fire3") && playerRaycast.activeGameobject != null)
		{
			playerController.playerControllerCurrentValues.speed = 2.0f;
		}

		if(Input.GetButtonUp("Fire3"))
		{
			playerController.playerControllerCurrentValues.speed = playerController.playerControllerDefaultValues.speed;
			playerRaycast.activeGameobject = null;
		}
	}
	
	/// <summary>
	/// Replaces shootTimer and sets each status timer's first damageTime from its own interval
	/// through TimerEvents.InitTimer.
	/// </summary>
	private void InitTimerEvent()
	{
		shootTimer = new TimerClass (0.25f);

		// Fire Status
		fireDamageTimer.damageTime		= TimerEvents.InitTimer(fireDamageTimer.damageInterval);

		// Poison Status
		poisonDamageTimer.damageTime	= TimerEvents.InitTimer(poisonDamageTimer.damageInterval);

		// Slow Status
		slowdownTimer.damageTime		= TimerEvents.InitTimer(slowdownTimer.damageInterval);
	}
	
	/// <summary>
	/// Refreshes each wait flag against Time.time. ApplyPlayerDamage reads these flags, so
	/// ApplyPlayerGameplay calls this first.
	/// </summary>
	private void ApplyTimerEvent()
	{
		// Waitings
		fireDamageTimer.waitForDamage	= TimerEvents.ApplyTimer(fireDamageTimer.waitForDamage, Time.time, fireDamageTimer.damageTime);
		poisonDamageTimer.waitForDamage	= TimerEvents.ApplyTimer(poisonDamageTimer.waitForDamage, Time.time, poisonDamageTimer.damageTime);
		slowdownTimer.waitForDamage		= TimerEvents.ApplyTimer(slowdownTimer.waitForDamage, Time.time, slowdownTimer.damageTime);
		drownDamageTimer.waitFor			= TimerEvents.ApplyTimer(drownDamageTimer.waitFor, Time.time, drownDamageTimer.nextTime);
	}
	
	public void NextTimerEvent()
	{
	}
	
	/// <summary>
	/// ApplyTimerNext takes the flag and the next time by reference, plus the interval. Its return
	/// value is then stored back into waitForDamage, so the returned flag is what remains there.
	/// </summary>
	public void NextTimerEvent(DamageTimer damageTimer)
	{
		damageTimer.waitForDamage = TimerEvents.ApplyTimerNext(ref damageTimer.waitForDamage, ref damageTimer.damageTime, damageTimer.damageInterval, Time.time);
	}

	// Drains the current energy if item is in use. 
	public void EnergyManagementSystem(PlayerProperties playerProperties, PlayerController playerController, PlayerInventory playerInventory)
	{
		// The casts below follow the item's type field; an item whose runtime class does not match
		// that field makes the cast throw InvalidCastException.
		if(playerInventory.currentInventory.selectedItem == null) { return; }
		if(playerInventory.currentInventory.selectedItem.type == ItemType.None) { return; }

		// We cast our Items into their current types. The switch-case is the handling for the item type.
		switch(playerInventory.currentInventory.selectedItem.type)
		{
		case ItemType.Equipment:
			Item.Equipment itemEquipment = (Item.Equipment) playerInventory.currentInventory.selectedItem;

			// Torch
			if(itemEquipment.drainEnergy == 1)
			{
				// One energy per Space press while jumping is enabled.
				if(Input.GetKeyDown(KeyCode.Space) && playerController.playerControllerCurrentValues.jumpEnabled)
				{
					playerProperties.currentValues.energy -= 1;
				}
			}
			// Rope
			else if(itemEquipment.drainEnergy == 2)
			{
				// Timed drain: refresh the wait flag, and once it clears take one energy (holding
				// at zero), then schedule the next drain using energyUsageTimer.waitTime as the
				// interval.
				energyUsageTimer.waitFor = TimerEvents.ApplyTimer(energyUsageTimer.waitFor, Time.time, energyUsageTimer.nextTime);

				if(!energyUsageTimer.waitFor)
				{
					if(playerProperties.currentValues.energy > 0)
					{
						playerProperties.currentValues.energy -= 1;
					}
					else
					{
						playerProperties.currentValues.energy = 0;
					}

					energyUsageTimer.waitFor = TimerEvents.ApplyTimerNext(ref energyUsageTimer.waitFor, ref energyUsageTimer.nextTime, energyUsageTimer.waitTime, Time.time);
				}
			}
			
			break;
			
		case ItemType.Weapon:
			Item.Weapon itemWeapon = (Item.Weapon)playerInventory.currentInventory.selectedItem;
			
			// A Bomb costs one energy per Fire2 press, and only when shootTimer.waitFor is false.
			if(itemWeapon.name == "Bomb" && Input.GetButtonDown("Fire2") && !shootTimer.waitFor)
			{
				playerProperties.currentValues.energy -= 1;
			}
			
			break;
		}
		
	}

	/// <summary>
	/// Holding Fire2 fires whenever ApplyNextTime on shootTimer.waitTime allows, then moves
	/// waitTime one nextTime ahead. The first press after StartPlayerGameplay pushes waitTime ahead
	/// first, so the opening shot waits one interval.
	/// </summary>
	private void PlayerShootController (PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger playerTrigger, PlayerSound playerSound)
	{
		if (Input.GetButtonDown ("Fire2") && startEvent)
		{
			shootTimer.waitTime = Time.time + shootTimer.nextTime;
			startEvent = false;
		}
		if (Input.GetButton ("Fire2") && TimerEvents.ApplyNextTime (shootTimer.waitTime, Time.time))
		{
			playerShoot = true;
			shootTimer.waitTime = Time.time + shootTimer.nextTime;
			playerSound.currentSoundEvent = 50;

			// ApplyPlayerGameplay only calls this above water and off a vertical ladder, so this
			// check passes there.
			if(!playerTrigger.underWaterSurface && !playerTrigger.ladderVerticalTrue)
			{
				// GLOW LIGHT
				playerProperties.customTransforms[0].GetComponent<ParticleSystem>().Emit(1);
				// TRAIL
				playerProperties.customTransforms[4].GetComponent<ParticleSystem>().Emit(1);
				// CENTER
				playerProperties.customTransforms[5].GetComponent<ParticleSystem>().Emit(1);
				// OUTWAVE
				playerProperties.customTransforms[2].GetComponent<ParticleSystem>().Emit(1);
				// INWAVE
				playerProperties.customTransforms[3].GetComponent<ParticleSystem>().Emit(1);
			}
		}

		// Releasing Fire2 clears the sound code and particle systems 2 to 5; system 0 is not
		// cleared.
		if(Input.GetButtonUp ("Fire2"))
		{
			playerSound.currentSoundEvent = 0;

			playerProperties.customTransforms[2].GetComponent<ParticleSystem>().Clear();
			playerProperties.customTransforms[3].GetComponent<ParticleSystem>().Clear();
			playerProperties.customTransforms[4].GetComponent<ParticleSystem>().Clear();
			playerProperties.customTransforms[5].GetComponent<ParticleSystem>().Clear();
		}
	}

	/* Handles the Projectile on the PlayerLayer: its position, direction and the effects at its hit point.
	 */
	private void PlayerShoot(GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerRaycast playerRaycast)
	{
		// Calculates the Projectile's position according to its direction.
		if(playerController.inputDirection.y != 0)
		{
			// Vertical input places the projectile 5 units above or below the player; otherwise it
			// goes 2.5 units along the horizontal input and 1.35 up. Example: a player at (0,0,0)
			// with input (1,0) gives (2.5, 1.35, 0), and input (0,-1) gives (0, -5, 0).
			playerProperties.customTransforms[0].position = new Vector3(gameobj.transform.position.x, gameobj.transform.position.y + (5.0f * playerController.inputDirection.y), gameobj.transform.position.z);
		}
		else if(playerController.inputDirection.y == 0)
		{
			playerProperties.customTransforms[0].position = new Vector3(gameobj.transform.position.x + (2.5f * playerController.inputDirection.x), gameobj.transform.position.y + 1.35f, gameobj.transform.position.z);
		}

		// Projectile Direction
		if(playerShoot)
		{
			// If projectile hits a collider: the new position for the sphere lens flare will be updated according to its hit point.
			if(playerRaycast.projectileRaycastHits.Length > 0)
			{
				// Every value in this loop comes from projectileNearestHit: the projectile turns
				// toward that point with Vector3.left as its up axis, and the hit effect moves
				// onto that point.
				for(int i = 0; i < playerRaycast.projectileRaycastHits.Length; i++)
				{
					// Gets the direction between projectile position and the nearest hit point.
					Vector3 delta = playerRaycast.projectileNearestHit.point - playerProperties.customTransforms[0].position;

					// Converts the hit point direction into a rotation.
					Quaternion rotation = Quaternion.LookRotation (delta, Vector3.left);

					// Particle FX angle
					float angle = Mathf.Atan2(playerRaycast.projectileNearestHit.normal.x, playerRaycast.projectileNearestHit.normal.y) * 57.29578f;

					// Sets the projecile rotation towards its hit point.
					playerProperties.customTransforms[0].rotation = rotation;

					// Projectile FX will be set to projectile's hit point.
					playerProperties.customTransforms[1].position = playerRaycast.projectileNearestHit.point;
					// 57.29578 converts radians to degrees. Atan2(normal.x, normal.y) is 0 for an
					// upward normal (0,1) and 90 for a normal of (1,0); the result is kept in
					// hitPointAngle for later effects.
					playerProperties.customTransforms[1].eulerAngles = new Vector3(angle, 90,0);
					hitPointAngle = angle;
				}
			}

			// Else the projectile sphere will be set according the projectile direction.
			if(playerRaycast.projectileRaycastHits.Length == 0)
			{
				// With no hit, the aim follows the facing and the raw vertical input; any vertical
				// input zeroes x, so facing right while pressing up gives (0,1,0).
				Vector3 position = new Vector3(playerController.direction.x, Input.GetAxisRaw ("Vertical"), 0);
				
				if(Input.GetAxisRaw ("Vertical") != 0)
				{
					position.x = 0;
				}
				
				Quaternion rotation = Quaternion.LookRotation (position, Vector3.left);
				
				playerProperties.customTransforms[0].rotation = rotation;
				// Moves the hit sphere to a deep position, that it doesnt appear in the scene
				playerProperties.customTransforms[1].position = new Vector3(0, 0, 10);
			}

			// IsTrigger
			if(playerRaycast.projectileNearestHit.transform != null && playerRaycast.projectileNearestHit.transform.GetComponent<TriggerController>() != null)
			{
				// A Value trigger loses the shot damage on each hit and starts its countdown when
				// its countdown is at or below zero. A value driven negative is set to 0 on the
				// next hit, after which the trigger is skipped. Example: value 3 with damage 2
				// goes to 1, then -1, then 0.
				TriggerController trigger = playerRaycast.projectileNearestHit.transform.GetComponent<TriggerController>();
				
				if(trigger.triggerAction == TriggerAction.Value)
				{
					if(trigger.value != 0)
					{
						if(trigger.countdown <= 0)
						{
							trigger.startCountdown = true;
						}
						
						if(trigger.value >= 0)
						{
							trigger.value -= playerProperties.currentValues.damage;
						}
						else
						{
							trigger.value = 0;
						}
					}
				}

			}

			// Particle FX depends via colour surface's material type.
					
			if(playerRaycast.projectileNearestHit.transform != null)
			{
				// Requires an ObjectType component on whatever the nearest hit is; surface keeps
				// the last hit's type.
				surface = playerRaycast.projectileNearestHit.transform.GetComponent<ObjectType>().surfaceType;

				Vector3 particlePosition = playerRaycast.projectileNearestHit.point;

				// Effect indices and colours are chosen per surface; None and any unlisted type
				// spawn nothing.
				switch(surface)
				{
				case SurfaceType.None:
					break;
				case SurfaceType.Rock:
					InstantiateParticleFX(6, particlePosition, new Color32(55, 52, 48, 255));
					InstantiateParticleFX(8, particlePosition, new Color32(91,82,76,255));
					InstantiateParticleFX(7, particlePosition);

					break;
				case SurfaceType.Wood:
					InstantiateParticleFX(6, particlePosition, new Color32(57,49,41,255));
					InstantiateParticleFX(8, particlePosition, new Color32(89,82,73,255));
					InstantiateParticleFX(2, particlePosition);

					break;

				case DralaRio.Database.Environment.SurfaceType.Organic:
					InstantiateParticleFX(19, particlePosition, new Color32(100, 50, 0, 255));
					InstantiateParticleFX(20, particlePosition);

					break;
				}

			}

			// Disable our boolean shooter
			playerShoot = false;
		}
	}
	
	/// <summary>
	/// Needs SetProjectileProperties to have run, since projectileProperties stays null until then.
	/// </summary>
	private void SetDirection(PlayerController controller)
	{
		projectileProperties.projectileParent = ProjectileClass.ProjectileParent.Player;
		projectileProperties.direction = controller.direction;
	}

	/// <summary>
	/// Writes the values onto the ProjectileProperties component of the given object and keeps that
	/// object as the projectile to spawn.
	/// </summary>
	public void SetProjectileProperties(float speed, int damage, float gravity, bool useGravity, GameObject projectileModel)
	{
		projectile 							= projectileModel;
		projectileProperties 				= projectile.GetComponent<ProjectileProperties>();
		projectileProperties.speed 			= speed;
		projectileProperties.damage 		= damage;
		projectileProperties.gravity 		= gravity;
		projectileProperties.useGravity 	= useGravity;

		Debug.Log ("PlayerGameplay: SetProjectileProperties(): \nSpeed: " + speed + "\nDamage: " + damage + "\nGravity: " + gravity + "\nUse Gravity: " + useGravity);
	}


	private void InstantiateProjectile()
	{
		// Spawns at this component's own object rather than the gameobj passed to the other
		// methods, using the prefab's rotation.
		clone = Instantiate(projectile, gameObject.transform.position, projectile.transform.rotation) as GameObject;
	}

	private void ApplyProjectileProperties(PlayerController playerController, float speed, int damage)
	{
		projectileProperties.projectileParent = ProjectileClass.ProjectileParent.Player;
		projectileProperties.direction = playerController.direction;
	}

	/// <summary>
	/// Only gravity and the flag change here; ApplyPlayerInWater handles speed, effects and
	/// drowning on later calls.
	/// </summary>
	public void PlayerEnterWater(PlayerController playerController)
	{
		playerController.playerControllerCurrentValues.gravity = 3.0f;
		playerIsInWater = true;
	}
	
	/// <summary>
	/// Gravity eases toward 3 at 250 × viscosity per second, with viscosity clamped to 0.25–1, so a
	/// viscosity of 0.1 still moves gravity 62.5 per second.
	/// </summary>
	private void ApplyPlayerInWater(GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger playerTrigger)
	{
		// Clamps the viscosity between 0.25f and 1f
		float viscosity = Mathf.Clamp (playerTrigger.viscosity, 0.25f, 1);

		// Sets the gravity depends on viscosity
		playerController.playerControllerCurrentValues.gravity = Mathf.MoveTowards (playerController.playerControllerCurrentValues.gravity, 3.0f,250 * viscosity * Time.deltaTime);
		
		// Calculates the speed depends on how much of the player's mesh is out water. It sets a clamped Should-Value between 0.25 and 16.5 and adjust the speed.
		float delta = gameobj.collider.bounds.max.y - playerTrigger.waterTransform.collider.bounds.max.y;
		// The speed scale is the share of the player's height that sits above the water top,
		// clamped to 0.25–16.5. Example: a player 2 units tall with the top 1 unit above the water
		// gives 0.5, so speed eases toward half the default at 20 per second. Fully under water
		// the share is negative and clamps to 0.25.
		float currentSpeed = Mathf.Clamp(delta / gameobj.collider.bounds.size.y, 0.25f, 16.5f);
		// On a vertical ladder in water, speed is fixed at 4 instead.
		if(playerTrigger.ladderVerticalTrue)
		{
			playerController.playerControllerCurrentValues.speed = 4.0f;
		}
		else
		{
			playerController.playerControllerCurrentValues.speed = Mathf.MoveTowards (playerController.playerControllerCurrentValues.speed, playerController.playerControllerDefaultValues.speed * currentSpeed, 20 * Time.deltaTime);
		}
		
		// Both wave emitters sit on the water's top surface, offset from the player by
		// direction.x.
		playerProperties.customTransforms[6].transform.position = new Vector3(gameobj.transform.position.x + playerController.direction.x, playerTrigger.waterTransform.collider.bounds.max.y, gameobj.transform.position.z);
		playerProperties.customTransforms[7].transform.position = new Vector3(gameobj.transform.position.x + playerController.direction.x, playerTrigger.waterTransform.collider.bounds.max.y, gameobj.transform.position.z);
		
		// The layer of the water FX objects is set to zero while the player is in water.
		playerProperties.customTransforms[6].gameObject.layer = 0;
		playerProperties.customTransforms[7].gameObject.layer = 0;

		// Initialize the water wiggles as circle XZ etc.
		if (playerTrigger.viscosity < 0.5f)
		{
			// Waves appear only on water with a viscosity below 0.5, and emitter 7 only while the
			// player moves horizontally.
			playerProperties.customTransforms[6].GetComponent<ParticleSystem>().enableEmission = true;
			
			if(playerController.velocity.x != 0)
			{
				playerProperties.customTransforms[7].GetComponent<ParticleSystem>().enableEmission = true;
			}
			else
			{
				playerProperties.customTransforms[7].GetComponent<ParticleSystem>().enableEmission = false;
			}
		}
		else
		{
			playerProperties.customTransforms[6].GetComponent<ParticleSystem>().enableEmission = false;
			playerProperties.customTransforms[7].GetComponent<ParticleSystem>().enableEmission = false;
		}

		// Check for the player's head max value on the y axis and then restarts the countdown to zero seconds.
		if(gameobj.collider.bounds.max.y < playerTrigger.waterTransform.collider.bounds.max.y)
		{
			// Only the first call of a dive starts the overlay countdown and sets the first
			// drowning hit 5 seconds out; later calls keep that schedule.
			if(!playerIsDrowning)
			{
				playerProperties.customTransforms[8].GetComponent<OverlayTimerAnimation>().startCountdown = true;
				drownDamageTimer.waitTime = Time.time + 5.0f;
			}

			playerIsDrowning = true;
		}
		else
		{
			playerIsDrowning = false;
		}
	
	}

	/// <summary>
	/// Speed after leaving water: 2 if slowed with damageType Slow, the default if not slowed, and
	/// unchanged if slowed with any other damageType.
	/// </summary>
	public void PlayerExitWater(GameObject other, PlayerController playerController)
	{
		playerController.playerControllerCurrentValues.gravity = playerController.playerControllerDefaultValues.gravity;
		
		if(playerSlowDown)
		{
			if(damageType == DamageType.Slow)
			{
				playerController.playerControllerCurrentValues.speed = 2.0f;
			}
		}
		else
		{
			playerController.playerControllerCurrentValues.speed = playerController.playerControllerDefaultValues.speed;
		}

		playerIsInWater = false;
	}

	/// <summary>
	/// Uses the same test as the drowning check: the player's collider top is below the other
	/// collider's top.
	/// </summary>
	private bool PlayerIsUnderWater(GameObject gameobj, GameObject other)
	{
		if(gameobj.collider.bounds.max.y < other.collider.bounds.max.y)
		{
			return true;
		}

		return false;
	}

	private void Torch(PlayerProperties playerProperties, PlayerInventory playerInventory, LightingController lightingSystem)
	{
		// We check an Item is selected and if its name is "Torch"
		if(playerInventory.currentInventory.selectedItem != null && playerInventory.currentInventory.selectedItem.name == "Torch")
		{
			// And we check the playerinventory has enough energy left on its value for further usage.
			if(playerProperties.EnergyManagement())
			{

			}
		}
	}

	/// <summary>
	/// Both overloads spawn entry number surface of surfaceEffects at vec, tilted by hitPointAngle
	/// - 90 on x, and pass the angle to the spawned ParticleController, which each entry must have.
	/// The index must lie within the surfaceEffects array.
	/// </summary>
	public void InstantiateParticleFX(int surface, Vector3 vec)
	{
		GameObject hit = Instantiate(surfaceEffects.surfaceEffects[surface], vec, Quaternion.Euler(new Vector3(hitPointAngle - 90.0f, 90, 0))) as GameObject;
		hit.transform.GetComponent<ParticleController>().particleAngle = hitPointAngle;
	}

	/// <summary>
	/// Also switches on colour use with the given colour.
	/// </summary>
	public void InstantiateParticleFX(int surface, Vector3 vec, Color32 color)
	{
		GameObject hit = Instantiate(surfaceEffects.surfaceEffects[surface], vec, Quaternion.Euler(new Vector3(hitPointAngle - 90.0f, 90, 0))) as GameObject;
		ParticleController effect = hit.transform.GetComponent<ParticleController>();
		
		effect.particleAngle = hitPointAngle;
		effect.useColor = true;
		effect.col = color;
	}

	private void ApplyPlayerPowerUps(GameObject gameobj, PlayerController playerController)
	{
		// X spawns the selected power-up at the player's feet (the collider's bottom), and only
		// when grounded and not on a slope.
		if(Input.GetKeyDown(KeyCode.X))
		{
			switch(selectedPowerUp)
			{
			case 1:
				if(playerController.onGround && !playerController.isOnSlope)
				{
					Instantiate(powerup01_gameobj, new Vector3(gameobj.transform.position.x, gameobj.collider.bounds.min.y, gameobj.transform.position.z), powerup01_gameobj.transform.rotation);
				}
				break;
			}
		}
	}
	
	private void ApplyPlayerDied(GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerAnimation playerAnimation, PlayerSound playerSound, GameController gameController)
	{
		// Runs on each call while health is below 1, so the collider, velocity, SaveValues and
		// playerDied are applied again every time; the Dead overlay is set only once.
		if(playerProperties.currentValues.health < 1)
		{
			playerSound.currentSoundEvent = 0;
			gameobj.collider.enabled = false;
			playerController.velocity = Vector2.zero;

			if(overlayFXController.overlayAction != OverlayAction.Dead)
			{
				overlayFXController.currentAction = 0;
				overlayFXController.overlayAction = OverlayAction.Dead;
			}

			playerProperties.SaveValues();

			// Is set unvisible in the camera's view
			playerAnimation.animationSequence = 99;
			// Resets the level after a while.
			gameController.playerDied = true;
		}
	}

	/// <summary>
	/// Clears every status flag, every damage request flag and any pending damage; timers, counters
	/// and the shooting state are not touched.
	/// </summary>
	public void PlayerGameplayDefaultValues()
	{
		takeDamage 					= false;
		instantDamage 				= false;
		playerIsOnFire 				= false;
		playerIsPoisoned 			= false;
		playerSlowDown				= false;
		playerIsDrowning			= false;
		playerIsInWater				= false;
		playerIsBlinded				= false;

		defaultDamage 				= 0;
	}

	/// <summary>
	/// Restores properties, skill points, controller, trigger and inventory, in that order.
	/// </summary>
	private void LoadState(GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger playerTrigger, PlayerInventory playerInventory)
	{
		playerProperties.LoadSavedValues();
		playerProperties.LoadSkillPointValues();
		playerController.PlayerControllerLoadValues(gameobj, true, false);
		playerTrigger.LoadTriggerValues();
		playerInventory.LoadValues();
		Debug.Log ("PlayerGameplay: LoadState():");
	}
	
	/// <summary>
	/// Saves the properties, the controller state together with savepointLocation, and the trigger
	/// values.
	/// </summary>
	public void SaveState(GameObject gameobj, PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger playerTrigger, PlayerInventory playerInventory)
	{
		playerProperties.SaveValues();
		playerController.PlayerControllerSaveValues (gameobj, savepointLocation);
		playerTrigger.SaveTriggerValues ();
	}
}
