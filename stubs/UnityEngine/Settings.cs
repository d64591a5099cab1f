// Stand-in for the Unity engine (UnityEngine): Time, Input, KeyCode, Application, Screen, QualitySettings, RenderSettings and Debug. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// Simulated clock: 1/60 s a frame, the fixed step inside FixedUpdate.
	public static class Time
	{
		public static float time { get { return (float)Host.CurrentTime; } }
		public static float deltaTime { get { return Host.DeltaTime; } }
		/// <summary>
		/// Counts simulated frames at 60 a second, unlike Unity, which reports real elapsed time.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)(Host.frame / 60.0); } }
	}

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha9 = 57,
		H = 104, P = 112, U = 117, V = 118, X = 120,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	// Input that the host sets; each frame reads a snapshot, Down/Up compare it with the previous frame's.
	public static class Input
	{
		internal sealed class State<T>
		{
			public readonly HashSet<T> held = new HashSet<T>();
			HashSet<T> now = new HashSet<T>(), before = new HashSet<T>();
			public void Begin() { before = now; now = new HashSet<T>(held); }
			public void Clear() { held.Clear(); now.Clear(); before.Clear(); }
			public void Release() { held.Clear(); }
			public bool Get(T k) { return now.Contains(k); }
			public bool Down(T k) { return now.Contains(k) && !before.Contains(k); }
			public bool Up(T k) { return !now.Contains(k) && before.Contains(k); }
		}

		internal static readonly State<KeyCode> keys = new State<KeyCode>();
		internal static readonly State<string> buttons = new State<string>();
		internal static readonly State<int> mouseButtons = new State<int>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Dictionary<string, float> frameAxes = new Dictionary<string, float>();
		internal static Vector3 mouse;
		static Vector3 frameMouse;

		internal static void Set<T>(State<T> state, T key, bool held)
		{
			if (held)
				state.held.Add(key);
			else
				state.held.Remove(key);
		}

		internal static void BeginFrame()
		{
			keys.Begin();
			buttons.Begin();
			mouseButtons.Begin();
			frameAxes = new Dictionary<string, float>(axes);
			frameMouse = mouse;
		}

		// Lets go of everything held; the next frame still sees each release as going up.
		internal static void Release()
		{
			keys.Release();
			buttons.Release();
			mouseButtons.Release();
			axes.Clear();
		}

		internal static void Clear()
		{
			keys.Clear();
			buttons.Clear();
			mouseButtons.Clear();
			axes.Clear();
			frameAxes.Clear();
			mouse = frameMouse = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return keys.Get(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Down(key); }
		public static bool GetButton(string buttonName) { return buttons.Get(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttons.Down(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttons.Up(buttonName); }
		/// <summary>
		/// No smoothing is applied here, unlike Unity, whose GetAxis smooths keyboard axes.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

		public static float GetAxisRaw(string axisName)
		{
			float v;
			// An axis never set gives 0 in this stub, unlike Unity, which throws for an axis not
			// set up.
			return frameAxes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static Vector3 mousePosition { get { return frameMouse; } }
		public static bool GetMouseButton(int button) { return mouseButtons.Get(button); }
		public static bool GetMouseButtonUp(int button) { return mouseButtons.Up(button); }
	}

	public static class Application
	{
		internal static string dataPathSet;

		// <folder of the entry program>/dralario_Data, as Unity's <exe>_Data folder.
		public static string dataPath
		{
			get
			{
				if (dataPathSet != null)
					return dataPathSet;
				Assembly entry = Assembly.GetEntryAssembly();
				string dir = entry != null ? Path.GetDirectoryName(entry.Location) : AppDomain.CurrentDomain.BaseDirectory;
				return dir.Replace('\\', '/').TrimEnd('/') + "/dralario_Data";
			}
		}

		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Both overloads ignore which level is named, unlike Unity, which loads that level.
		/// </summary>
		public static void LoadLevel(int index) { Host.RequestLoad(); }
		public static void LoadLevel(string name) { Host.RequestLoad(); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 until SetResolution, unlike Unity, which reports the real window.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static bool lockCursor { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Printed just like Log, with no severity, unlike Unity.
		/// </summary>
		public static void LogError(object message) { Log(message); }
		public static void LogWarning(object message) { Log(message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
