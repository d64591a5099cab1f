// Stand-in for the Unity engine (UnityEngine): audio sources, clips and the listener; nothing is heard. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	// A clip here has no samples, only their count and rate, hence a length.
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		// Unity 4's way to make a clip in code; the host uses it for placeholder sounds.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.channels = channels;
			clip.frequency = frequency;
			return clip;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	// Plays until the clip's length has passed (scaled by pitch), unless it loops; one-shots run alongside.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float time;
		bool playing, started;
		List<float> oneShots = new List<float>();

		public bool isPlaying { get { return playing || oneShots.Count > 0; } }

		public void Play()
		{
			started = true;
			if (clip == null)
				return;
			time = 0f;
			playing = true;
		}

		public void Stop()
		{
			started = true;
			playing = false;
			time = 0f;
			oneShots.Clear();
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			started = true;
			if (clip != null)
				oneShots.Add(clip.length);
		}

		internal override void EngineTick(float dt)
		{
			if (!enabled)
				return;
			if (!started)
			{
				started = true;
				if (playOnAwake)
					Play();
			}
			float step = dt * Mathf.Abs(pitch);
			for (int i = oneShots.Count - 1; i >= 0; i--)
			{
				oneShots[i] -= step;
				if (oneShots[i] <= 0f)
					oneShots.RemoveAt(i);
			}
			if (!playing)
				return;
			if (clip == null)
			{
				playing = false;
				return;
			}
			time += step;
			if (time < clip.length)
				return;
			if (loop && clip.length > 0f)
				time %= clip.length;
			else
			{
				playing = false;
				time = 0f;
			}
		}

		internal override void EngineCloned(Component source)
		{
			oneShots = new List<float>();
			playing = started = false;
			time = 0f;
		}
	}
}
