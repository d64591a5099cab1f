using UnityEngine;

public class PlayerSound : MonoBehaviour {

	////////////////////////////////////
	// AUDIO SETUP
	////////////////////////////////////
	public AudioClip[] soundFX;							// Array of AudioClips
	public GameObject audioSource;						// AudioSource object where Sounds are played through
	public int currentSoundEvent;						// Store current sound, so that it can be played after Player has jumped etc.
	public bool startEvent = true;						// Check if event should be played once, or loop until next event is set

	/// <summary>
	/// Called repeatedly to step a small state machine on currentSoundEvent. Walk (10) moves to
	/// stop (11) once input speed is 0.5 or less, then to idle (0). Jump (20) plays once, then fall
	/// (21) waits for landing. Ladder (30) and pickup (50) persist until changed elsewhere. soundFX
	/// needs indices 0 through 4.
	/// </summary>
	public void ApplyPlayerSoundEffects(PlayerController playerController, GameController gameController)
	{
		float soundVolume = gameController.gameSoundVolume;
		switch(currentSoundEvent)
		{
		case 0:
		{
			break;
		}
		case 10: // Walk
		{
			audioSource.audio.clip = soundFX[0];
			if(Mathf.Abs(playerController.inputVelocity.x) > 0.5f)
			{
				if(!audioSource.audio.isPlaying)
				{
                    audioSource.audio.volume = 1 * soundVolume;
                    audioSource.audio.Play();
                }
			}
			else
			{
				currentSoundEvent = 11;
			}
			break;
		}
		case 11: // Stop Walk
		{
			audioSource.audio.Stop();
			audioSource.audio.volume = 1 * soundVolume;
			currentSoundEvent = 0;
			break;
		}
		case 20: // Jump
		{
			// Stopping first cuts any walk loop so it does not run under the jump sound.
			audioSource.audio.Stop();
			audioSource.audio.PlayOneShot(soundFX[1]);
			currentSoundEvent = 21;
			break;
		}
		case 21: // Fall
		{

			audioSource.audio.volume = 0.5f * soundVolume;
			// Landing needs both zero vertical velocity and onGround; until then the fall state
			// persists.
			if( playerController.velocity.y == 0 && playerController.onGround ) // Hit Ground
			{
				audioSource.audio.PlayOneShot(soundFX[3]);
				currentSoundEvent = 0;
			}
			break;
		}
		case 30: // Ladder
		{
			audioSource.audio.clip = soundFX[2];
			audioSource.audio.volume = 0.15f * soundVolume;
			if(playerController.inputDirection.y != 0)
			{
				if(!audioSource.audio.isPlaying)
				{
					audioSource.audio.Play();
				}
			}
			break;
		}
		case 50: // Battery pickup
		{
			audioSource.audio.clip = soundFX[4];
			audioSource.audio.volume = 0.5f * soundVolume;
			if(!audioSource.audio.isPlaying)
			{
				audioSource.audio.Play();
			}
			break;
		}
		}
	}
}
