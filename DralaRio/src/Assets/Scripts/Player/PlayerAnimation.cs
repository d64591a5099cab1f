/*
 * Sets up and drives the player's legacy Animation clips on the armature. InitPlayerAnimations
 * assigns each clip a layer, speed, wrap mode and bone mask. StartPlayerAnimations creates the
 * timer and resets the state. ApplyPlayerAnimations runs with the other player components and
 * keeps an integer state in animationSequence. Input and the controller and trigger values set
 * that state first, and the switch then crossfades that state's clip and moves some states onward
 * (jump 20, fall 21, land 22, then move 10). Init and Start must both run before Apply, because
 * Apply reads the configured clips and the landing state dereferences animationTimer.
 */
using UnityEngine;
using DralaRio.TimerEvents;

// PlayerAnimations
public class PlayerAnimation : MonoBehaviour {
	
	/// <summary>
	/// Holds the Animation component that plays every clip named here, and acts as a mixing root
	/// for the whole-body clips.
	/// </summary>
	public Transform armature;
	public Transform model;
	
	/// <summary>
	/// These bones are the mixing transforms that limit which part of the skeleton each clip
	/// drives; by default each also covers its children.
	/// </summary>
	public Transform L_shoulder;
	public Transform R_shoulder;
	public Transform pelvis;
	public Transform L_hip;
	public Transform R_hip;
	
	public PlayerAnimations playerAnimations;
	
	/// <summary>
	/// Only AnimationTimer writes these four fields; setting takeAnimationTime makes it snapshot
	/// the default clip's length on its next call.
	/// </summary>
	public float animationStartTime;
	public float animationEndTime;
	public bool takeAnimationTime;
	public float currentAnimationTime = 1;
	
	// AnimationSpeed template
	private Vector2 currentAnimationSpeed = new Vector2(0,0);
	
	// AnimationThresholds
	private float moveAnimationThreshold = 1.0f;
	public float currentAnimationThreshold = 1.0f;
	
	private float animationSpeed;
	public bool jumpAnimIsPlaying;
	
	public bool playJumpAnimation;
	public bool playFallAnimation;
	
	public bool playImpactAnimation;
	public bool playImpactFullAnimation;
	public bool playPushAnimation;
	public bool playClimbAnimation;
	public bool forceJumpAnimation;
	
	/// <summary>
	/// One-shot flag set when entering landing (22), so that state's speed and timer setup runs
	/// only on its first frame.
	/// </summary>
	public bool startEvent;
	/// <summary>
	/// State codes used by the switch: 0 idle, 10 move, 20 jump, 21 fall, 22 land, 30 climb, 99
	/// die; the ladder and fall checks also treat 31 like 30.
	/// </summary>
	public int animationSequence;
	
	/// <summary>
	/// Its waitTime holds the time landing ends; it stays null until StartPlayerAnimations runs.
	/// </summary>
	public TimerClass animationTimer;

	public void InitPlayerAnimations() {
		// Setting LayerMask
		armature.animation["ActionIdle"].layer = 3;
		// All body clips share layer 3, so CrossFade (which by default stops clips on the same
		// layer) swaps one for another without touching layer 4.
		armature.animation["ActionWalk"].layer = 3;
		armature.animation["ActionRun"].layer = 3;
		armature.animation["ActionJump"].layer = 3;
		armature.animation["ActionJumpNew"].layer = 3;
		armature.animation["ActionFall"].layer = 3;
		armature.animation["ActionLand"].layer = 3;
		armature.animation["ActionLandNew"].layer = 3;
		armature.animation["ActionClimb"].layer = 3;
		// Shoot, push and pull sit on the higher layer 4, so they take precedence on their masked
		// bones over the layer-3 clip underneath.
		armature.animation["ActionShootStill"].layer = 4;
		armature.animation["ActionShootUpStill"].layer = 4;
		armature.animation["ActionShootDown"].layer = 4;
		armature.animation["ActionPush"].layer = 4;
		armature.animation["ActionPull"].layer = 4;
		armature.animation["ActionDie"].layer = 3;
		
		// Setting Speed
		armature.animation["ActionLand"].speed = 1.0f;
		armature.animation["ActionLandNew"].speed = 1.0f;
		// Jump clips play faster than authored; the landing speeds set here are overridden at
		// runtime by state 22.
		armature.animation["ActionJump"].speed = 1.5f;
		armature.animation["ActionJumpNew"].speed = 1.25f;
		
		// Setting Wrapmode
		armature.animation["ActionIdle"].wrapMode = WrapMode.Loop;
		armature.animation["ActionWalk"].wrapMode = WrapMode.Loop;
		armature.animation["ActionRun"].wrapMode = WrapMode.Loop;
		
		// ClampForever holds the last frame until another clip fades in, so airborne poses last
		// however long the jump or fall takes.
		armature.animation["ActionJump"].wrapMode = WrapMode.ClampForever;
		armature.animation["ActionJumpNew"].wrapMode = WrapMode.ClampForever;
		armature.animation["ActionFall"].wrapMode = WrapMode.ClampForever;
		armature.animation["ActionLand"].wrapMode = WrapMode.ClampForever;
		armature.animation["ActionLandNew"].wrapMode = WrapMode.ClampForever;
		
		armature.animation["ActionShootStill"].wrapMode = WrapMode.Loop;
		armature.animation["ActionShootUpStill"].wrapMode = WrapMode.Loop;
		armature.animation["ActionShootDown"].wrapMode = WrapMode.Loop;
		
		armature.animation["ActionPush"].wrapMode = WrapMode.Loop;
		armature.animation["ActionPull"].wrapMode = WrapMode.Loop;
		
		armature.animation["ActionClimb"].wrapMode = WrapMode.Loop;
		
		armature.animation["ActionDie"].wrapMode = WrapMode.ClampForever;
		
		// Mixingtransforms body
		armature.animation["ActionJumpNew"].AddMixingTransform(armature);
		armature.animation["ActionJumpNew"].AddMixingTransform(L_hip);
		armature.animation["ActionJumpNew"].AddMixingTransform(R_hip);
		armature.animation["ActionJumpNew"].AddMixingTransform(pelvis);
		
		armature.animation["ActionJump"].AddMixingTransform(armature);
		armature.animation["ActionJump"].AddMixingTransform(L_hip);
		armature.animation["ActionJump"].AddMixingTransform(R_hip);
		armature.animation["ActionJump"].AddMixingTransform(pelvis);
		
		armature.animation["ActionFall"].AddMixingTransform(armature);
		armature.animation["ActionFall"].AddMixingTransform(L_hip);
		armature.animation["ActionFall"].AddMixingTransform(R_hip);
		armature.animation["ActionFall"].AddMixingTransform(pelvis);
		
		armature.animation["ActionLandNew"].AddMixingTransform(armature);
		armature.animation["ActionLandNew"].AddMixingTransform(L_hip);
		armature.animation["ActionLandNew"].AddMixingTransform(R_hip);
		armature.animation["ActionLandNew"].AddMixingTransform(pelvis);
		
		// Upper-body clips mix on the pelvis and shoulders, leaving the rest of the body to the
		// layer-3 clip.
		armature.animation["ActionShootStill"].AddMixingTransform(pelvis);
		armature.animation["ActionShootStill"].AddMixingTransform(R_shoulder);
		armature.animation["ActionShootStill"].AddMixingTransform(L_shoulder);
		
		armature.animation["ActionShootUpStill"].AddMixingTransform(pelvis);
		armature.animation["ActionShootUpStill"].AddMixingTransform(R_shoulder);
		armature.animation["ActionShootUpStill"].AddMixingTransform(L_shoulder);
		
		armature.animation["ActionShootDown"].AddMixingTransform(pelvis);
		armature.animation["ActionShootDown"].AddMixingTransform(R_shoulder);
		armature.animation["ActionShootDown"].AddMixingTransform(L_shoulder);
		
		armature.animation["ActionPush"].AddMixingTransform(pelvis);
		armature.animation["ActionPush"].AddMixingTransform(R_shoulder);
		armature.animation["ActionPush"].AddMixingTransform(L_shoulder);
		
		armature.animation["ActionPull"].AddMixingTransform(pelvis);
		armature.animation["ActionPull"].AddMixingTransform(R_shoulder);
		armature.animation["ActionPull"].AddMixingTransform(L_shoulder);
		
		armature.animation["ActionClimb"].AddMixingTransform(armature);
		armature.animation["ActionClimb"].AddMixingTransform(L_hip);
		armature.animation["ActionClimb"].AddMixingTransform(R_hip);
		armature.animation["ActionClimb"].AddMixingTransform(pelvis);
	}
	
	// Start
	public void StartPlayerAnimations() {
		
		// Starting in state 0 plays nothing; the state changes only when the jump, ladder or fall
		// checks fire or other code writes it.
		animationTimer = new TimerClass();
		
		animationSequence = 0;
	}
	
	// Update
	public void ApplyPlayerAnimations(GameObject gameobj, PlayerMain playerMain, PlayerProperties playerProperties, PlayerController playerController, PlayerTrigger playerTrigger, PlayerGameplay playerGameplay, PlayerRaycast playerRaycast) {
		// Move
		Vector2 moveAnimationDirection = playerController.inputVelocity;
		// The value from PlayerModelDirection scales horizontal input, which sets the sign of the
		// smoothed speed below. Both axes move toward their target at 10 units per second: at 60
		// fps that is about 0.17 per frame, so going from 0 to 0.8 takes about 5 frames.
		float moveAnimationDirectionFlip = playerController.PlayerModelDirection(playerProperties.playerModel);
		
		// Add Speedanimation
		currentAnimationSpeed = new Vector2(Mathf.MoveTowards(currentAnimationSpeed.x,moveAnimationDirection.x *  moveAnimationDirectionFlip, 10 * Time.deltaTime),Mathf.MoveTowards(currentAnimationSpeed.y,Mathf.Abs(moveAnimationDirection.y),10 * Time.deltaTime));
		
		// Check Jump
		if(Input.GetButtonDown("Jump") && playerController.controllerEnabled == true) {
				// GetButton is also true on the press frame, so the hold check below consumes this
				// flag in the same frame and enters state 20.
				playJumpAnimation = true;
		}
		
		// Check JumClimb
		// Switch Sequence
		if(Input.GetButton("Jump") && playJumpAnimation == true && playerController.controllerEnabled == true) {
				// Resets climb speed, which the climb state may have left at 0 or scaled.
				armature.animation["ActionClimb"].speed = 1.0f;
				animationSequence = 20;
				playJumpAnimation = false;
		}
		
		// Check if climbing
		if(playerTrigger.ladderVerticalTrue == true && animationSequence != 30 && animationSequence != 31) {
				// The ladder takes over any state except 30 and 31, but leaving the ladder returns
				// to move only from 30.
				animationSequence = 30;
		} else if(playerTrigger.ladderVerticalTrue == false && animationSequence == 30) {
				animationSequence = 10;
		}
		
		// Check if falling
		if(playerController.velocity.y < 0 && animationSequence != 30 && animationSequence != 31) {
				// This runs after the jump check, so descending overrides every state except 30
				// and 31 on each frame.
				animationSequence = 21;
		}
		
		// Check Shoot
		if(Input.GetButton("Fire2") == true && playerTrigger.ladderVerticalTrue == false && playerTrigger.underWaterSurface == false && playerProperties.currentValues.health != 0 && playerController.controllerEnabled == true ) {
			// Raw vertical input picks the clip. Play stops the other clips on layer 4 by default,
			// including push and pull.
			if(Input.GetAxisRaw("Vertical") == 0) {
				armature.animation.Play("ActionShootStill");
			} else if(Input.GetAxisRaw("Vertical") > 0) {
				armature.animation.Play("ActionShootUpStill");
			} else if(Input.GetAxisRaw("Vertical") < 0) {
				armature.animation.Play("ActionShootDown");
			}
		} else {
			armature.animation.Stop("ActionShootStill");
			armature.animation.Stop("ActionShootUpStill");
			armature.animation.Stop("ActionShootDown");
		}
		
		// Animation Sequences
		switch(animationSequence) {
			// Idle
			case 0:
			break;
			// Move
			case 10:
				// checks threshold
				moveAnimationThreshold = Mathf.Lerp(moveAnimationThreshold,1.0f,1 * Time.deltaTime);
				
				// Idle waits for the smoothed speed to fall under 0.1. Input of exactly 0.5,
				// negative input, or zero input while speed is still at or above 0.1 matches no
				// branch, so the current clip keeps playing.
				if(moveAnimationDirection.x == 0 && Mathf.Abs(currentAnimationSpeed.x) < 0.1f) {
					armature.animation.CrossFade("ActionIdle");
				} else if(moveAnimationDirection.x > 0 && moveAnimationDirection.x < 0.5f) {
					armature.animation.CrossFade("ActionWalk");
				} else if(moveAnimationDirection.x > 0.5f) {
					armature.animation.CrossFade("ActionRun");
				}
				
				armature.animation["ActionIdle"].speed = 1.0f;
				// Clip speed follows the smoothed speed, for example x 0.8 gives walk 0.8 and run
				// 1.3; a negative value plays the clip backwards.
				armature.animation["ActionWalk"].speed = currentAnimationSpeed.x;
				armature.animation["ActionRun"].speed = currentAnimationSpeed.x + 0.5f;
			break;
			// Jump
			case 20:
				// This state moves to falling only once the player is descending and the
				// controller's jump flag is off.
				armature.animation.CrossFade("ActionJump",0.33f);
				
				// Switch Sequence
				if(playerController.velocity.y < 0 && playerController.jump == false) {
					animationSequence = 21;
				}
			break;
			// Fallanimation
			case 21:
				armature.animation.CrossFade("ActionFall",0.25f);
				
				// Switch Sequence to Landanimation
				if(playerController.velocity.y == 0) {
					// Landing begins only when vertical velocity is exactly 0, which
					// PlayerCollisionSolid sets on contact.
					animationSequence = 22;
					startEvent = true;
				}
			break;
			// Landanimation
			case 22:
				// Play Landanimation
				armature.animation.CrossFade("ActionLandNew",0.3f);
				
				if(startEvent == true) {
					// Landing starts at speed 4 and loses 1.5 per second, so after the 0.25 s
					// timer it is near 3.63.
					armature.animation["ActionLandNew"].speed = 4.0f;
					animationTimer.waitTime = Time.time + 0.25f;
					startEvent = false;
				}
				armature.animation["ActionLandNew"].speed -= 1.5f * Time.deltaTime;

				// Raw rightward input above 0.2 ends landing early; otherwise landing returns to
				// move once ApplyNextTime reports the wait time against Time.time.
				if(moveAnimationDirection.x > 0.2f) {
					animationSequence = 10;
				}
				
				if(TimerEvents.ApplyNextTime(animationTimer.waitTime, Time.time)) {
					animationSequence = 10;
				}
				
				
			break;
			// Climb
			case 30:
				// Order matters. Once the player stops, speed decays at 1.5 per second (1.0
				// reaches 0 in about 0.67 s), even at the top or bottom of the ladder. Only when
				// speed is already 0 does the top/bottom check hold it at 0. Otherwise speed
				// equals the vertical input.
				if(playerController.velocity.y == 0 && armature.animation["ActionClimb"].speed > 0) {
					armature.animation["ActionClimb"].speed -= 1.5f * Time.deltaTime;
				} else if(playerTrigger.atBottom == true || playerTrigger.onTop == true){
					armature.animation["ActionClimb"].speed = 0.0f;
				} else if(playerController.velocity.y != 0) {
					armature.animation["ActionClimb"].speed = moveAnimationDirection.y;
				}
				
				if(moveAnimationDirection.y > 0) {
					// For upward input, speed is scaled by the controller's vertical direction.
					armature.animation["ActionClimb"].speed *=  playerController.direction.y;
				}
				
				armature.animation.CrossFade("ActionClimb");
			break;
			// Die
			case 99:
				// Nothing here sets 99; this state is reached only when other code writes it.
				armature.animation["ActionDie"].speed = 1.0f;
				armature.animation.CrossFade("ActionDie");
			break;
		}
	}
	
	// test if end of animation is reached with this
	void AnimationTimer() {		
		// Example: a 2 s default clip snapshotted at Time 10 gives an end time of 12, and at 11.5
		// the remaining time is 0.5. After the end time passes, the last value stays.
		if(takeAnimationTime == true) {
			currentAnimationTime = armature.animation.clip.length;
			animationStartTime = Time.time;
			animationEndTime = Time.time + armature.animation.clip.length;
			takeAnimationTime = false;
		}

		// Set Animation Time
		if(Time.time < animationEndTime) {
			currentAnimationTime = Mathf.Abs(Time.time - animationEndTime);

		}
	}
	
	public void PlayerAnimationLoadDefaultProperties() {
		// Puts the animation in the move state and clears any pending jump press.
		animationSequence = 10;
		playJumpAnimation = false;
	}
}
