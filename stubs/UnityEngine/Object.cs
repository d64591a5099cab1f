// Stand-in for the Unity engine (UnityEngine): Object (names, Unity's null, Destroy, Instantiate). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string objName = "";
		internal bool destroyed;

		public HideFlags hideFlags { get; set; }

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return objName; }
		internal virtual void SetName(string value) { objName = value; }

		public int GetInstanceID() { return id; }

		// Unity's null: destroyed objects (and components never attached) compare equal to null.
		internal virtual bool IsAlive { get { return !destroyed; } }
		internal static bool Alive(Object o) { return (object)o != null && o.IsAlive; }

		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = Alive(a), aliveB = Alive(b);
			if (!aliveA || !aliveB)
				return aliveA == aliveB;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other == null ? !IsAlive : ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Destroy at the end of the frame (or after t seconds).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>
		/// A null or already destroyed object is skipped without an error. A second Destroy call on
		/// the same live object queues it again, and DestroyNow then ignores the repeat.
		/// </summary>
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Host.ScheduleDestroy(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		// Components (and game objects) on active objects.
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject g in Host.objects.ToArray())
			{
				if (!g.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(g))
					list.Add(g);
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c))
						list.Add(c);
			}
			return list.ToArray();
		}

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!Alive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : original as GameObject;
			if (source == null)
				throw new ArgumentException("Only game objects and components can be instantiated.");
			var map = new Dictionary<object, object>(new RefComparer());
			Host.SuspendAwake++;
			GameObject root;
			try
			{
				root = CloneObjects(source.transform, null, map);
				root.name = source.name + "(Clone)";
				var cloner = new Cloner(map);
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
				{
					var src = pair.Key as Component;
					if (src != null && !(src is Transform))
						cloner.CopyFields(src, pair.Value);
				}
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
				{
					var src = pair.Key as Component;
					if (src != null)
						((Component)pair.Value).EngineCloned(src);
				}
				root.transform.position = place ? position : source.transform.position;
				root.transform.rotation = place ? rotation : source.transform.rotation;
			}
			finally
			{
				Host.SuspendAwake--;
			}
			Host.RunPendingAwakes();
			return comp != null ? (Object)map[comp] : root;
		}

		// Creates the clone's objects and components (empty); fills map with source -> clone.
		static GameObject CloneObjects(Transform src, Transform parent, Dictionary<object, object> map)
		{
			GameObject s = src.gameObject;
			var c = new GameObject(s.name, parent);
			c.tag = s.tag;
			c.layer = s.layer;
			c.activeSelfField = s.activeSelfField;
			Transform t = c.transform;
			t.localPos = src.localPos;
			t.localRot = src.localRot;
			t.localScl = src.localScl;
			map[s] = c;
			map[src] = t;
			foreach (Component comp in s.components)
				if (!(comp is Transform))
					map[comp] = c.AddComponentInternal(comp.GetType(), false);
			foreach (Transform child in src.children.ToArray())
				CloneObjects(child, t, map);
			return c;
		}

		internal static object CreateInstance(Type type)
		{
			try { return Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { return Uninitialized(type); }
		}

		static object Uninitialized(Type type) { return System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type); }

		internal sealed class RefComparer : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		// Copies every field: references into the cloned hierarchy are remapped; arrays, lists and the game's own
		// data objects are copied (each clone owns its state); engine and framework objects are shared.
		sealed class Cloner
		{
			static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
			readonly Dictionary<object, object> map;
			public Cloner(Dictionary<object, object> map) { this.map = map; }

			static FieldInfo[] Fields(Type type)
			{
				FieldInfo[] result;
				if (fieldCache.TryGetValue(type, out result))
					return result;
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (t != typeof(Component) && t != typeof(MonoBehaviour))
							list.Add(f);
				fieldCache[type] = result = list.ToArray();
				return result;
			}

			/// <summary>
			/// Every instance field is copied, private and non-serialized ones included, and
			/// delegates and framework objects such as dictionaries are shared. Unity's Instantiate
			/// copies only serialized fields, so those fields would come out at their defaults in a
			/// clone there.
			/// </summary>
			public void CopyFields(object src, object dst)
			{
				foreach (FieldInfo f in Fields(src.GetType()))
					f.SetValue(dst, Copy(f.GetValue(src)));
			}

			object Copy(object v)
			{
				if (v == null)
					return null;
				object mapped;
				if (map.TryGetValue(v, out mapped))
					return mapped;
				Type type = v.GetType();
				if (v is Object || v is string || type.IsPrimitive || type.IsEnum || v is Delegate)
					return v;
				if (type.IsArray)
				{
					var arr = (Array)v;
					var copy = (Array)arr.Clone();
					map[v] = copy;
					Type e = type.GetElementType();
					if (!(e.IsPrimitive || e.IsEnum || e == typeof(string) || (e.IsValueType && e.Assembly == typeof(Object).Assembly)))
						for (int i = 0; i < arr.Length; i++)
							copy.SetValue(Copy(arr.GetValue(i)), i);
					return copy;
				}
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					var list = (IList)Activator.CreateInstance(type);
					map[v] = list;
					foreach (object item in (IList)v)
						list.Add(Copy(item));
					return list;
				}
				string assembly = type.Assembly.GetName().Name;
				if (type.Assembly == typeof(object).Assembly || type.Assembly == typeof(Object).Assembly || assembly.StartsWith("System"))
					return v;
				object dst = type.IsValueType ? v : Uninitialized(type);
				if (!type.IsValueType)
					map[v] = dst;
				foreach (FieldInfo f in Fields(type))
					f.SetValue(dst, Copy(f.GetValue(v)));
				return dst;
			}
		}
	}
}
