/*
 * Plays a sound effect either on a repeating timer or while a linked trigger is active, scaled by
 * the game's sound volume. Start fixes the effective volume, and Update mutes during cutscenes,
 * follows the sound setting, then runs the timer coroutine or the trigger logic.
 */
using UnityEngine;
using System.Collections;

public class SoundFXController : MonoBehaviour
{
	public bool isActive = false;
	public GameObject trigger;
	public bool playOnce;
	private bool soundPlayed = false;
	private TriggerController triggerController;
	private GameController gameController;
	
	public float delay;
	private AudioSource audioSource;
	private GameObject gameobj;
	private bool wait;
	
	public float startVolume;
	void Awake()
	{
		gameobj = gameObject;
		if (gameobj != null && gameobj.GetComponent<AudioSource>() != null) audioSource = gameobj.GetComponent<AudioSource>();
		if (trigger != null && trigger.GetComponent<TriggerController>() != null)triggerController = trigger.GetComponent<TriggerController>();
		if (GameObject.Find("System").GetComponent<GameController>()!= null) gameController	= GameObject.Find("System").GetComponent<GameController>();
	}
	
	void Start()
	{
		
		// Effective volume is captured once, e.g. 0.5 source volume × 0.6 game sound volume = 0.3,
		// and Update reapplies it every frame.
		startVolume = audioSource.volume * gameController.gameSoundVolume;
		if (delay != 0f && gameController.soundEnabled) StartCoroutine(Delay(delay));
		
		// The playback setup below applies only to trigger-driven sources.
		if (audioSource == null || trigger == null) return;
		
		audioSource.playOnAwake = false;
		
		if (playOnce == true) audioSource.loop = false;
		
		audioSource.Stop();
		
	}
	
	void Update()
	{
		if (gameController.cutsceneIsPlaying == true)
		{
			audioSource.volume = 0f;
			return;
		}
		else
		{
			audioSource.volume = startVolume;
		}

		if (gameController.soundEnabled == false)
		{
			isActive = false;
		}
		else
		{
			isActive = true;
		}
		
		if (isActive == false) return;
		
		// The wait flag allows one Delay coroutine at a time, so the sound plays for delay
		// seconds, stops, and starts again on the next frame.
		if (wait == false && delay != 0) StartCoroutine(Delay(delay));
		
		if (trigger == null) return;
		
		if (triggerController.isActive == true)
		{
			if (audio.isPlaying == false && soundPlayed == false)
			{
				audioSource.volume = startVolume;
				audioSource.Play();
				
			}
			// soundPlayed blocks replays until the trigger goes inactive, which resets it.
			if (playOnce == true)
			{
				soundPlayed = true;
			}
		}
		else
		{
			audioSource.volume = 0f;

			if (audioSource.isPlaying) audioSource.Stop();
			soundPlayed = false;
		}
		
	}
	
	IEnumerator Delay(float delay)
	{
		wait = true;
		
		if (audio.isPlaying == false && soundPlayed == false)
		{
			
			audioSource.Play();
			soundPlayed = false;
		}
		
		yield return new WaitForSeconds(delay);
		
		audioSource.Stop();
		
		wait = false;
	}
}
