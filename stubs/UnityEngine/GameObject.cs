// Stand-in for the Unity engine (UnityEngine): GameObject (scene objects, components, lookup, primitives). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		readonly Transform trans;
		static Material defaultMaterial;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }

		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			if (parent != null)
			{
				trans.parentField = parent;
				parent.children.Add(trans);
			}
			Host.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return trans; } }

		// Unity 4: reads whether the object is active in the hierarchy; writes this object's own flag.
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return activeSelfField && !destroyed && (trans.parentField == null || trans.parentField.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
				return;
			// Only the flag changes, apart from the Awake and coroutine steps below. No OnEnable
			// or OnDisable message is sent to the scripts, although Unity sends them when an
			// object is activated or deactivated.
			activeSelfField = value;
			if (value)
				Host.RunPendingAwakes();
			else
				foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(true))
					b.StopAllCoroutines();
		}

		// Components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }
		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentInternal(componentType, true);
			Host.RunPendingAwakes();
			return c;
		}

		internal Component AddComponentInternal(Type type, bool required)
		{
			if (type == typeof(Transform))
				return trans;
			if (required)
				foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (GetComponent(r.m_Type0) == null)
						AddComponentInternal(r.m_Type0, true);
			var c = (Component)CreateInstance(type);
			c.go = this;
			components.Add(c);
			var b = c as MonoBehaviour;
			if (b != null)
				Host.AddBehaviour(b);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			Collect(type, includeInactive, list);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<Component>();
			Collect(typeof(T), includeInactive, list);
			return list.ConvertAll(c => (T)c).ToArray();
		}

		void Collect(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					list.Add(c);
			foreach (Transform child in trans.children)
				child.go.Collect(type, includeInactive, list);
		}

		// Unity 4 shortcuts
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// Messages by name, to every script on this object (enabled or not).
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				var b = c as MonoBehaviour;
				if (b != null && Alive(b))
					received |= Host.Call(b, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Lookup of active objects by name, or by path "A/B" ("/A/B": A is a root).
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject g in Host.AllObjects())
			{
				if (g.name != parts[0] || (fromRoot && g.trans.parentField != null))
					continue;
				Transform t = g.trans;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.FindChildNamed(parts[i]);
				if (t != null && t.go.activeInHierarchy)
					return t.go;
			}
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var g = new GameObject(type.ToString());
			Vector3 half = type == PrimitiveType.Plane ? new Vector3(5f, 0f, 5f)
				: type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder ? new Vector3(0.5f, 1f, 0.5f) : new Vector3(0.5f, 0.5f, 0.5f);
			// Every primitive gets only the eight corners of its bounding box as mesh vertices,
			// with no triangles. Unity builds real sphere, capsule, cylinder, cube and plane
			// meshes.
			var corners = new Vector3[8];
			for (int i = 0; i < 8; i++)
				corners[i] = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
			var mesh = new Mesh();
			mesh.name = type.ToString();
			mesh.vertices = corners;
			g.AddComponent<MeshFilter>().sharedMesh = mesh;
			if (defaultMaterial == null)
				defaultMaterial = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" };
			g.AddComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
			switch (type)
			{
				case PrimitiveType.Sphere: g.AddComponent<SphereCollider>(); break;
				case PrimitiveType.Cube: g.AddComponent<BoxCollider>(); break;
				case PrimitiveType.Plane: g.AddComponent<MeshCollider>(); break;
				default: g.AddComponent<CapsuleCollider>(); break;
			}
			return g;
		}
	}
}
