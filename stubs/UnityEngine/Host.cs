// Stand-in for the Unity engine (UnityEngine): the player loop that hosts the scripts (scene loading, frames, messages). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// The clock is fixed: each frame advances it by exactly 1/60 s and each fixed step by 0.02
		/// s. For example, after frame 3 (0.05 s) two fixed steps have run. Unity's frame time
		/// follows real time instead.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		public const float FixedStep = 0.02f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static Action builder;
		static bool loadRequested;
		static RenderTexture imageSource, imageDestination;

		internal static int SuspendAwake;
		internal static int frame, fixedSteps;
		internal static bool inFixedStep;
		internal static double CurrentTime { get { return inFixedStep ? fixedSteps / 50.0 : frame / 60.0; } }
		internal static float DeltaTime { get { return inFixedStep ? FixedStep : FrameTime; } }

		public static bool QuitRequested { get; internal set; }
		public static string DataPath { get { return Application.dataPath; } set { Application.dataPathSet = value; } }
		public static List<string> GuiText { get { return new List<string>(GUI.frameText); } }

		// Input as the player holds it; Down/Up are worked out per frame.
		public static void SetKey(KeyCode key, bool held) { Input.Set(Input.keys, key, held); }
		public static void SetButton(string name, bool held) { Input.Set(Input.buttons, name, held); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetMouse(Vector3 position) { Input.mouse = position; }
		public static void SetMouseButton(int button, bool held) { Input.Set(Input.mouseButtons, button, held); }
		public static void ReleaseInput() { Input.Release(); }

		// Clears the scene, the clock and the input (for tests).
		public static void Reset()
		{
			ClearScene();
			builder = null;
			loadRequested = false;
			QuitRequested = false;
			frame = fixedSteps = 0;
			Input.Clear();
			GUI.frameText.Clear();
			Random.InitState(Random.FixedSeed);
		}

		// Replaces the scene with the one build() makes; every Awake runs after the whole scene is built.
		public static void LoadScene(Action build)
		{
			ClearScene();
			builder = build;
			SuspendAwake++;
			try
			{
				build();
			}
			finally
			{
				SuspendAwake--;
			}
			RunPendingAwakes();
		}

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		static void Frame()
		{
			frame++;
			Input.BeginFrame();
			RunStarts();
			while ((fixedSteps + 1) / 50.0 <= frame / 60.0 + 1e-9)
			{
				fixedSteps++;
				inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Simulate();
				ResumeCoroutines(Coroutine.Wait.FixedUpdate);
				inFixedStep = false;
			}
			RunStarts();
			Broadcast("Update");
			ResumeCoroutines(Coroutine.Wait.NextFrame);
			Broadcast("LateUpdate");
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (!c.destroyed)
							c.EngineTick(FrameTime);
			RenderCameras();
			GUI.BeginFrame();
			// OnGUI runs once per frame here, while Unity calls it at least for Layout and Repaint
			// and again for each input event.
			Broadcast("OnGUI");
			ResumeCoroutines(Coroutine.Wait.EndOfFrame);
			// Due destroys are carried out after rendering and OnGUI here, while Unity does them
			// after the Update loop and before rendering.
			DestroyDue();
			if (loadRequested)
			{
				loadRequested = false;
				LoadScene(builder);
			}
		}

		internal static void RequestLoad()
		{
			if (builder != null)
				loadRequested = true;
		}

		static void RenderCameras()
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
			{
				var cam = (Camera)o;
				if (!cam.enabled)
					continue;
				// Every running script whose object has an enabled renderer gets
				// OnWillRenderObject once for each enabled camera, seen or not. Unity calls it
				// only when the object is visible to that camera.
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					Renderer r = b.go.renderer;
					if (Runs(b) && r != null && r.enabled)
						Call(b, "OnWillRenderObject", null);
				}
				if (imageSource == null)
				{
					imageSource = new RenderTexture(Screen.width, Screen.height, 24);
					imageDestination = new RenderTexture(Screen.width, Screen.height, 24);
				}
				foreach (Component c in cam.go.components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b != null && Runs(b))
					{
						Call(b, "OnPostRender", null);
						Call(b, "OnRenderImage", imageSource, imageDestination);
					}
				}
			}
		}

		// Scene bookkeeping
		internal static void Register(GameObject g)
		{
			objects.Add(g);
			if (g.transform.parentField == null)
				roots.Add(g);
		}

		internal static void AddBehaviour(MonoBehaviour b)
		{
			behaviours.Add(b);
			pendingAwake.Add(b);
		}

		// Every object, depth first from the roots in creation order.
		internal static List<GameObject> AllObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject r in roots.ToArray())
				AddTree(r.transform, list);
			return list;
		}

		static void AddTree(Transform t, List<GameObject> list)
		{
			list.Add(t.go);
			foreach (Transform c in t.children)
				AddTree(c, list);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t))
						return t;
			throw new ArgumentException("No component type named " + name);
		}

		static void ClearScene()
		{
			foreach (GameObject g in roots.ToArray())
				DestroyNow(g);
			pendingDestroy.Clear();
			pendingAwake.Clear();
			coroutines.Clear();
			Physics.Clear();
		}

		// Awake, for scripts on active objects, in order of creation (unless a scene or clone is being built).
		internal static void RunPendingAwakes()
		{
			if (SuspendAwake > 0)
				return;
			foreach (MonoBehaviour b in pendingAwake.ToArray())
			{
				if (b.awoken || b.destroyed || !b.go.activeInHierarchy)
					continue;
				b.awoken = true;
				pendingAwake.Remove(b);
				Call(b, "Awake", null);
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && !b.destroyed && b.enabled && b.go.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start", null);
				}
		}

		static bool Runs(MonoBehaviour b) { return b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy; }

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Runs(b))
					Call(b, message, null);
		}

		static void ResumeCoroutines(Coroutine.Wait phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && (c.owner.destroyed || !c.owner.go.activeInHierarchy))
					c.done = true;
				if (!c.done && c.Ready(phase))
					c.Resume();
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Destroy
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, double>(obj, frame / 60.0 + delay));
		}

		static void DestroyDue()
		{
			double now = frame / 60.0;
			foreach (var d in pendingDestroy.ToArray())
				if (d.Value <= now + 1e-9)
				{
					pendingDestroy.Remove(d);
					DestroyNow(d.Key);
				}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			var g = o as GameObject;
			var c = o as Component;
			if (g != null)
			{
				foreach (Transform child in g.transform.children.ToArray())
					DestroyNow(child.go);
				Transform parent = g.transform.parentField;
				if (parent != null)
					parent.children.Remove(g.transform);
				else
					roots.Remove(g);
				objects.Remove(g);
				foreach (Component comp in g.components)
					Forget(comp);
			}
			else if (c is Transform)
				return;
			else if (c != null)
			{
				c.go.components.Remove(c);
				Forget(c);
			}
			o.destroyed = true;
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent to a destroyed script here, whereas Unity
		/// sends both.
		/// </summary>
		static void Forget(Component c)
		{
			c.destroyed = true;
			var b = c as MonoBehaviour;
			if ((object)b == null)
				return;
			b.StopAllCoroutines();
			behaviours.Remove(b);
			pendingAwake.Remove(b);
		}

		// Messages by name, private ones included; an exception is printed and stops only that call.
		internal static bool Call(MonoBehaviour b, string name, params object[] args)
		{
			Dictionary<string, MethodInfo> byName;
			Type type = b.GetType();
			if (!messages.TryGetValue(type, out byName))
				messages[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!byName.TryGetValue(name, out m))
				byName[name] = m = FindMessage(type, name, args == null ? 1 : args.Length);
			if (m == null)
				return false;
			int count = m.GetParameters().Length;
			object[] pass = count == 0 ? null : new object[count];
			for (int i = 0; i < count && args != null && i < args.Length; i++)
				pass[i] = args[i];
			try
			{
				m.Invoke(b, pass);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, b, name);
			}
			catch (ArgumentException e)
			{
				Report(e, b, name);
			}
			return true;
		}

		static MethodInfo FindMessage(Type type, string name, int maxArgs)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= maxArgs)
						return m;
			return null;
		}

		internal static void Report(Exception e, MonoBehaviour b, string where)
		{
			Console.WriteLine(e.GetType().FullName + ": " + e.Message + " (" + b.GetType().Name + "." + where + " on " + b.go.name + ")");
		}
	}
}
