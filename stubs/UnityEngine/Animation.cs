// Stand-in for the Unity engine (UnityEngine): legacy animation (Animation, AnimationState, AnimationClip). Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	// A clip here has no curves: a name, a length and a wrap mode.
	public class AnimationClip : Object
	{
		/// <summary>
		/// The length is only what the constructor was given (0 for the parameterless one), unlike
		/// Unity, where a clip's length follows from its keyframes.
		/// </summary>
		float clipLength;
		public WrapMode wrapMode;

		public AnimationClip() { }

		// For the host, which has no imported clips: a placeholder clip of the given length in seconds.
		public AnimationClip(string name, float length)
		{
			this.name = name;
			clipLength = length;
		}

		public float length { get { return clipLength; } }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public float weight;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		internal List<Transform> mixingTransforms = new List<Transform>();

		public float length { get { return clip != null ? clip.length : 0f; } }

		public void AddMixingTransform(Transform mix) { AddMixingTransform(mix, true); }

		/// <summary>
		/// recursive is ignored and the transform is only stored, whereas in Unity a mixing
		/// transform limits the state to that transform and, when recursive, its children.
		/// </summary>
		public void AddMixingTransform(Transform mix, bool recursive)
		{
			if (!mixingTransforms.Contains(mix))
				mixingTransforms.Add(mix);
		}

		internal AnimationState Copy()
		{
			AnimationState s = (AnimationState)MemberwiseClone();
			s.mixingTransforms = new List<Transform>(mixingTransforms);
			return s;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState>();
		bool started;

		public AnimationState this[string name] { get { return Find(name); } }

		AnimationState Find(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name)
					return s;
			return null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = Find(newName);
			if (s == null)
			{
				s = new AnimationState { name = newName };
				states.Add(s);
			}
			s.clip = clip;
			s.wrapMode = clip.wrapMode;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = Find(name);
			return s != null ? s.clip : null;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.enabled)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.enabled;
		}

		public bool Play() { return Play(PlayMode.StopSameLayer); }

		public bool Play(PlayMode mode)
		{
			if (clip == null)
				return false;
			if (Find(clip.name) == null)
				AddClip(clip, clip.name);
			return Play(clip.name, mode);
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		// Stops the other states of the layer (or all); a state that is already playing is not rewound.
		public bool Play(string animation, PlayMode mode)
		{
			started = true;
			AnimationState s = Find(animation);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in states)
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer))
					StopState(other);
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		// No blending here: a cross-fade switches at once.
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

		/// <summary>
		/// fadeLength is ignored and the weight jumps to targetWeight at once, where Unity fades it
		/// in over fadeLength seconds.
		/// </summary>
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			started = true;
			AnimationState s = Find(animation);
			if (s != null)
			{
				s.enabled = true;
				s.weight = targetWeight;
			}
		}

		static void StopState(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		public void Stop()
		{
			started = true;
			foreach (AnimationState s in states)
				StopState(s);
		}

		public void Stop(string name)
		{
			started = true;
			AnimationState s = Find(name);
			if (s != null)
				StopState(s);
		}

		public void Rewind()
		{
			foreach (AnimationState s in states)
				s.time = 0f;
		}

		public void Rewind(string name)
		{
			AnimationState s = Find(name);
			if (s != null)
				s.time = 0f;
		}

		// Loop and PingPong play on; Once (and Default) stop at the end and rewind; ClampForever holds the end and keeps playing.
		internal override void EngineTick(float dt)
		{
			if (!enabled)
				return;
			if (!started)
			{
				started = true;
				if (playAutomatically && clip != null && !isPlaying)
					Play();
			}
			foreach (AnimationState s in states)
			{
				if (!s.enabled)
					continue;
				// Only time advances: no transform is moved, while Unity samples the clip's curves
				// onto the bones each frame.
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
					continue;
				bool atEnd = s.speed >= 0f ? s.time >= s.length : s.time <= 0f;
				if (!atEnd)
					continue;
				if (mode == WrapMode.ClampForever)
					s.time = s.speed >= 0f ? s.length : 0f;
				else
					StopState(s);
			}
		}

		internal override void EngineCloned(Component source)
		{
			List<AnimationState> copies = new List<AnimationState>();
			foreach (AnimationState s in ((Animation)source).states)
				copies.Add(s.Copy());
			states = copies;
			started = false;
		}
	}
}
