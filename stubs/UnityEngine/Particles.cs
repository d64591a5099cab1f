// Stand-in for the Unity engine (UnityEngine): Shuriken particle systems (Unity 4 API); particles are counted and age, nothing is drawn. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public bool loop = true;
		public float duration = 5f;
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public float startRotation;
		public float startDelay;
		public float playbackSpeed = 1f;
		public int maxParticles = 1000;
		public float time;
		bool playing, started;
		float delayLeft, toEmit;
		List<float> lifeLeft = new List<float>();

		public int particleCount { get { return lifeLeft.Count; } }
		public bool isPlaying { get { return playing; } }

		// This system, then (withChildren) the systems below it.
		void Each(bool withChildren, Action<ParticleSystem> action)
		{
			action(this);
			if (withChildren)
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
					if (p != this)
						action(p);
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren) { Each(withChildren, p => p.Begin()); }

		// A playing system goes on; a stopped one starts over.
		void Begin()
		{
			started = true;
			if (!playing)
			{
				time = 0f;
				toEmit = 0f;
				delayLeft = startDelay;
			}
			playing = true;
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			Each(withChildren, p =>
			{
				p.started = true;
				p.playing = false;
			});
		}

		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { Each(withChildren, p => p.lifeLeft.Clear()); }

		public void Emit(int count)
		{
			for (int i = 0; i < count && lifeLeft.Count < maxParticles; i++)
				lifeLeft.Add(startLifetime);
		}

		public new bool IsAlive() { return IsAlive(true); }

		public new bool IsAlive(bool withChildren)
		{
			bool alive = false;
			Each(withChildren, p => alive |= p.playing || p.lifeLeft.Count > 0);
			return alive;
		}

		// Particles age and expire after startLifetime; while playing, emission adds emissionRate per second
		// (after startDelay); a system that does not loop stops emitting after duration.
		internal override void EngineTick(float dt)
		{
			if (!started)
			{
				started = true;
				if (playOnAwake)
					Begin();
			}
			float step = dt * playbackSpeed;
			for (int i = lifeLeft.Count - 1; i >= 0; i--)
			{
				lifeLeft[i] -= step;
				if (lifeLeft[i] <= 0f)
					lifeLeft.RemoveAt(i);
			}
			if (!playing)
				return;
			if (delayLeft > 0f)
			{
				delayLeft -= step;
				return;
			}
			time += step;
			if (enableEmission)
			{
				toEmit += emissionRate * step;
				int n = (int)toEmit;
				toEmit -= n;
				Emit(n);
			}
			if (time >= duration)
			{
				if (loop && duration > 0f)
					time %= duration;
				else
				{
					time = duration;
					playing = false;
				}
			}
		}

		internal override void EngineCloned(Component source)
		{
			lifeLeft = new List<float>();
			playing = started = false;
			time = 0f;
		}
	}
}
