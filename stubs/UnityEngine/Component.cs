// Stand-in for the Unity engine (UnityEngine): components and behaviours. Not Unity's code.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		internal override bool IsAlive { get { return !destroyed && (object)go != null && !go.destroyed; } }
		internal override string GetName() { return (object)go != null ? go.name : base.GetName(); }
		internal override void SetName(string value) { if ((object)go != null) go.name = value; else base.SetName(value); }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }

		// Unity 4 shortcuts
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public Light light { get { return go.light; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		// Called by the loop once per frame, after LateUpdate, for every component of an active object:
		// animation, audio and particle state advance here. dt is the frame time.
		internal virtual void EngineTick(float dt) { }

		// Called by Object.Instantiate after the fields of a clone have been copied, so a component
		// can copy internal state (e.g. a per-renderer material) that field copying does not cover.
		internal virtual void EngineCloned(Component source) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it runs no code here. In Unity, the enabled setter
		/// calls OnEnable or OnDisable on a MonoBehaviour.
		/// </summary>
		public bool enabled = true;
	}
}
