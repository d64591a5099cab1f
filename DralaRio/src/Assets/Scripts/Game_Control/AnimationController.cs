/*
 * Plays a preset sequence of animation clips on this object when its trigger becomes active, and
 * can reset and hide the object after the player dies. Update turns the trigger into playAnim and
 * calls the preset's step function each frame. Each step function is a small state machine on
 * currentState that starts a clip once, waits for it to finish and moves on. The steps clear the
 * trigger's isActive flag, so the next activation starts the next stage.
 */
using UnityEngine;
using System.Collections;

public class AnimationController : MonoBehaviour {
	
	public ObjectAnimationPreset objectAnimation;
	public AnimationPlayback animationPlayback;
	public Transform trigger;
	public string[] animationPlaylist = { };
	private TriggerController triggerController;
	private GameObject gameobj;
	private GameController gameController;
	
	public int currentState = 0;
	public bool playAnim = false;
	public bool animationStarted = false;
	public bool loadDefaultValues = false;
	public bool resetObject = false;
	public bool wait = false;
	public bool eventFinished = false;
	
	public AnimationController() {
		
	}
	
	void Awake() {
		gameobj = gameObject;
		gameController = GameObject.Find("System").GetComponent<GameController>();
		
		if (trigger != null) {
			triggerController = trigger.GetComponent<TriggerController>();
		}
	}

	void Update() {
		
		// animationStarted keeps an active trigger from restarting a clip that is already under
		// way.
		if (triggerController != null && triggerController.isActive && !animationStarted) {
			playAnim = true;
		}

		if (playAnim) {
			
			switch (objectAnimation) {
				
				case ObjectAnimationPreset.None:
					PlayNone();
					break;
				
				case ObjectAnimationPreset.StonePedestal_01:
					StonePedestal_01_Animation();
					break;
				
				case ObjectAnimationPreset.StoneCalendar:
					StoneCalendar_Animation();
					break;
				
			}

		}
		
		if (resetObject) {
			
			// The reset runs once. The object stays visible until the reset clip stops, and only
			// then is it disabled.
			if (loadDefaultValues) {
				ResetObjectAnimations();
				loadDefaultValues = false;
			}
			
			if (!loadDefaultValues && !gameobj.animation.isPlaying) {
				ObjectEnabled(false);
				resetObject = false;
			}
			
		}
		
		// Only marks the reset as pending; it runs once resetObject is also set.
		if (gameController.playerDied) {
			loadDefaultValues = true;
		}

	}
	
	private void StoneCalendar_Animation() {
		
		switch (currentState) {
			
			case 0:
				
				if (!animationStarted) {
					gameobj.animation.Play("Rotate");
					animationStarted = true;
				}
				
				if (animationStarted && !gameobj.animation.isPlaying) {
					currentState = 1;
				}
				
				break;
				
			case 1:
				
				// Arms the wait so state 2 starts one coroutine.
				wait = true;
				currentState = 2;
			
				break;
			
			case 2:
				
				if (wait) {
					eventFinished = false;
					// Wait clears wait before its first yield, so the coroutine is started only
					// once.
					StartCoroutine(Wait(5f));
				}
				
				// After 5 seconds the calendar returns to idle and clears the trigger, so a new
				// activation can replay it.
				if (eventFinished) {
					currentState = 0;
					eventFinished = false;
					playAnim = false;
					animationStarted = false;
					triggerController.isActive = false;
				}
				
				break;
			
		}
		
	}
	
	/// <summary>
	/// Four roll clips play in the order 03, 04, 01, 02. After each one, Check stops playback, so
	/// every roll needs its own trigger activation.
	/// </summary>
	private void StonePedestal_01_Animation() {
		
		switch (currentState) {
			
			case 0:
				
				if (!animationStarted) {
					gameobj.animation.Play("ActionRoll_03");
					animationStarted = true;
				}
				
				if (animationStarted && !gameobj.animation.isPlaying) {
					currentState = 1;
					Check();
				}
				
				break;
				
			case 1:
				
				if (!animationStarted) {
					gameobj.animation.Play("ActionRoll_04");
					animationStarted = true;
				}
				
				if (animationStarted && !gameobj.animation.isPlaying) {
					currentState = 2;
					Check();
				}
				
				break;
			
			case 2:
				
				if (!animationStarted) {
					gameobj.animation.Play("ActionRoll_01");
					animationStarted = true;
				}
				
				if (animationStarted && !gameobj.animation.isPlaying) {
					currentState = 3;
					Check();
				}
				
				break;
				
			case 3:
				
				if (!animationStarted) {
					gameobj.animation.Play("ActionRoll_02");
					animationStarted = true;
				}
				
				if (animationStarted && !gameobj.animation.isPlaying) {
					currentState = 0;
					
					if (animationPlayback == AnimationPlayback.Loop) {
						playAnim = false;
					}
					
					Check();
				}
				
				break;
			
		}
		
	}
	
	/// <summary>
	/// Assumes a trigger is assigned. Clears it along with playAnim and animationStarted, so Update
	/// waits for the next activation.
	/// </summary>
	private void Check() {
		if (triggerController.isActive) {
			triggerController.isActive = false;
		}
		
		playAnim = false;
		animationStarted = false;
	}

	private void PlayNone() {
		if (trigger && triggerController.isActive) {
			playAnim = false;
			animationStarted = false;
			triggerController.isActive = false;
		}
	}
	
	private void ResetObjectAnimations() {
		
		currentState = 0;
		playAnim = false;
		animationStarted = false;
		
		// The pedestal plays its last roll clip, ActionRoll_02, as the reset animation.
		if (objectAnimation == ObjectAnimationPreset.StonePedestal_01) {
			gameobj.animation.Play("ActionRoll_02");
		}
		
	}
	
	/// <summary>
	/// Sets active on every child, on the parent and on this object, so the object needs a parent.
	/// </summary>
	public void ObjectEnabled(bool enabled) {
		
		GameObject[] childObjects = new GameObject[gameobj.transform.childCount];
		
		for (int i = 0; i < childObjects.Length; ++i) {
			childObjects[i] = gameobj.transform.GetChild(i).gameObject;
			childObjects[i].active = enabled;
		}
		
		gameobj.transform.parent.gameObject.active = enabled;
		gameobj.active = enabled;
		resetObject = false;
	}

	/// <summary>
	/// Clears wait before yielding, then raises eventFinished after t seconds.
	/// </summary>
	private IEnumerator Wait(float t) {
		
		wait = false;
		
		yield return new WaitForSeconds(t);

		eventFinished = true;
	}
}
