// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies, ray and capsule casts, trigger and collision messages. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity physics with axis-aligned boxes. Each live collider's world bounds feed two
	/// paths. Simulate pairs overlapping boxes on each call and checks the previous call's pairs to
	/// send Enter, Stay or Exit messages. Sweep backs the ray, line and capsule casts. Unlike
	/// Unity, which tests the real shapes and moves rigidbodies, nothing here is ever moved, and
	/// spheres, capsules and meshes act only as their boxes.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// Centre and half size in the collider's own space.
		internal virtual void LocalBox(out Vector3 center, out Vector3 half)
		{
			center = Vector3.zero;
			half = new Vector3(0.5f, 0.5f, 0.5f);
		}

		// The world-space box around the collider's shape, through the transform.
		public Bounds bounds
		{
			get
			{
				Vector3 c, h;
				LocalBox(out c, out h);
				Transform t = transform;
				Vector3 wc = t.TransformPoint(c);
				Vector3 ax = t.TransformPoint(c + new Vector3(h.x, 0f, 0f)) - wc;
				Vector3 ay = t.TransformPoint(c + new Vector3(0f, h.y, 0f)) - wc;
				Vector3 az = t.TransformPoint(c + new Vector3(0f, 0f, h.z)) - wc;
				var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(wc, e * 2f);
			}
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentField)
				{
					Rigidbody r = t.go.rigidbody;
					if (r != null)
						return r;
				}
				return null;
			}
		}

		internal bool Live { get { return enabled && !destroyed && go.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = size * 0.5f; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override void LocalBox(out Vector3 c, out Vector3 half)
		{
			Vector3 s = transform.lossyScale;
			float scale = Mathf.Max(Math.Abs(s.x), Mathf.Max(Math.Abs(s.y), Math.Abs(s.z)));
			c = center;
			half = new Vector3(radius * scale / Div(s.x), radius * scale / Div(s.y), radius * scale / Div(s.z));
		}

		static float Div(float s) { return s == 0f ? 1f : Math.Abs(s); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override void LocalBox(out Vector3 c, out Vector3 half)
		{
			c = center;
			half = new Vector3(radius, radius, radius);
			half[direction] = Mathf.Max(radius, height * 0.5f);
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override void LocalBox(out Vector3 c, out Vector3 half)
		{
			MeshFilter filter = GetComponent<MeshFilter>();
			Mesh mesh = sharedMesh != null ? sharedMesh : filter != null ? filter.sharedMesh : null;
			Vector3[] v = mesh != null ? mesh.vertices : new Vector3[0];
			if (v.Length == 0)
			{
				base.LocalBox(out c, out half);
				return;
			}
			Vector3 min = v[0], max = v[0];
			foreach (Vector3 p in v)
			{
				min = Physics.Min(min, p);
				max = Physics.Max(max, p);
			}
			c = (min + max) * 0.5f;
			half = (max - min) * 0.5f;
		}
	}

	/// <summary>
	/// Only the presence of a Rigidbody matters in this stub; isKinematic and useGravity are never
	/// read, so no body falls or is pushed, unlike in Unity.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		static readonly HashSet<long> ignored = new HashSet<long>();
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();
		static Dictionary<long, Pair> touching = new Dictionary<long, Pair>();

		sealed class Pair
		{
			public Collider a, b;
			public bool trigger;
		}

		internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

		static long Key(Collider a, Collider b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
		}

		internal static void Clear()
		{
			ignored.Clear();
			ignoredLayers.Clear();
			touching.Clear();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null)
				return;
			if (ignore)
				ignored.Add(Key(collider1, collider2));
			else
				ignored.Remove(Key(collider1, collider2));
		}

		// The layer collision matrix (a project setting in Unity): layers whose colliders send each other no messages.
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignoredLayers.Add(LayerKey(layer1, layer2));
		}

		static int LayerKey(int a, int b) { return Math.Min(a, b) * 32 + Math.Max(a, b); }

		static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject g in Host.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
					{
						var col = c as Collider;
						if (col != null && col.Live)
							list.Add(col);
					}
			return list;
		}

		// One fixed step: overlapping boxes, at least one side with a Rigidbody, send trigger or collision messages.
		internal static void Simulate()
		{
			List<Collider> all = LiveColliders();
			var boxes = all.ConvertAll(c => c.bounds);
			var bodies = all.ConvertAll(c => c.attachedRigidbody != null);
			var now = new Dictionary<long, Pair>();
			var events = new List<KeyValuePair<Pair, string>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((!bodies[i] && !bodies[j]) || a.go == b.go || !Touch(boxes[i], boxes[j]))
						continue;
					long key = Key(a, b);
					if (ignored.Contains(key) || ignoredLayers.Contains(LayerKey(a.go.layer, b.go.layer)))
						continue;
					var p = new Pair { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
					now[key] = p;
					Pair before;
					bool stay = touching.TryGetValue(key, out before) && before.trigger == p.trigger;
					events.Add(new KeyValuePair<Pair, string>(p, stay ? "Stay" : "Enter"));
				}
			foreach (var old in touching)
				if (!now.ContainsKey(old.Key) && old.Value.a.Live && old.Value.b.Live)
					events.Add(new KeyValuePair<Pair, string>(old.Value, "Exit"));
			touching = now;
			foreach (var e in events)
				Send(e.Key, e.Value);
		}

		static bool Touch(Bounds a, Bounds b)
		{
			const float skin = 1e-3f;
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x + skin && bmin.x <= amax.x + skin && amin.y <= bmax.y + skin && bmin.y <= amax.y + skin
				&& amin.z <= bmax.z + skin && bmin.z <= amax.z + skin;
		}

		static void Send(Pair p, string phase)
		{
			if (p.trigger)
			{
				Deliver(p.a, "OnTrigger" + phase, p.b);
				Deliver(p.b, "OnTrigger" + phase, p.a);
				return;
			}
			// One contact point is built per pair here, where Unity may report several for the
			// same collision.
			ContactPoint contact = Contact(p.a, p.b);
			Deliver(p.a, "OnCollision" + phase, new Collision { collider = p.b, contacts = new[] { contact } });
			contact.normal = -contact.normal;
			contact.thisCollider = p.b;
			contact.otherCollider = p.a;
			Deliver(p.b, "OnCollision" + phase, new Collision { collider = p.a, contacts = new[] { contact } });
		}

		// Physics messages reach every script on the object, enabled or not.
		static void Deliver(Collider to, string message, object arg)
		{
			if (to.destroyed || !to.go.activeInHierarchy)
				return;
			foreach (Component c in to.go.components.ToArray())
			{
				var b = c as MonoBehaviour;
				if (b != null && !b.destroyed && b.awoken)
					Host.Call(b, message, arg);
			}
		}

		// The contact seen from a: its normal points from b towards a, across the axis of least overlap;
		// the point lies on the face of the side without a Rigidbody (mid-overlap when both have one).
		static ContactPoint Contact(Collider a, Collider b)
		{
			Bounds ba = a.bounds, bb = b.bounds;
			Vector3 lo = Physics.Max(ba.min, bb.min), hi = Physics.Min(ba.max, bb.max);
			Vector3 depth = hi - lo;
			int axis = depth.x <= depth.y && depth.x <= depth.z ? 0 : depth.y <= depth.z ? 1 : 2;
			float sign = ba.center[axis] >= bb.center[axis] ? 1f : -1f;
			Vector3 normal = Vector3.zero, point = (lo + hi) * 0.5f;
			normal[axis] = sign;
			bool ra = a.attachedRigidbody != null, rb = b.attachedRigidbody != null;
			if (ra && !rb)
				point[axis] = sign > 0 ? bb.max[axis] : bb.min[axis];
			else if (rb && !ra)
				point[axis] = sign > 0 ? ba.min[axis] : ba.max[axis];
			return new ContactPoint { point = point, normal = normal, thisCollider = a, otherCollider = b };
		}

		// Queries
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
			float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			// Rays hit a collider's world box rather than its shape, so a ray passing beside a
			// sphere but through its box corner reports a hit that Unity would not.
			List<RaycastHit> hits = Sweep(origin, Vector3.zero, direction, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
		}

		// The capsule is swept as the box around it.
		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction,
			float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector3 r = new Vector3(radius, radius, radius);
			Vector3 min = Physics.Min(point1, point2) - r, max = Physics.Max(point1, point2) + r;
			return Sweep((min + max) * 0.5f, (max - min) * 0.5f, direction, distance, layerMask).ToArray();
		}

		// Moves a box (half size 'half', zero for a ray) from origin along direction; colliders that it
		// already overlaps at the start are not hit. Hits are sorted by distance.
		static List<RaycastHit> Sweep(Vector3 origin, Vector3 half, Vector3 direction, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			if (direction.sqrMagnitude == 0f)
				return hits;
			Vector3 dir = direction.normalized;
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.go.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				Vector3 min = b.min - half, max = b.max + half;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (dir[i] == 0f)
					{
						miss = origin[i] < min[i] || origin[i] > max[i];
						continue;
					}
					float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
					if (t1 > t2)
					{
						float t = t1;
						t1 = t2;
						t2 = t;
					}
					if (t1 > enter)
					{
						enter = t1;
						axis = i;
					}
					exit = Math.Min(exit, t2);
				}
				if (miss || axis < 0 || enter < 0f || enter > exit || enter > maxDistance)
					continue;
				Vector3 normal = Vector3.zero;
				normal[axis] = dir[axis] > 0 ? -1f : 1f;
				Vector3 at = origin + dir * enter;
				Vector3 lo = Physics.Max(at - half, b.min), hi = Physics.Min(at + half, b.max);
				Vector3 point = (lo + hi) * 0.5f;
				point[axis] = dir[axis] > 0 ? b.min[axis] : b.max[axis];
				hits.Add(new RaycastHit { point = point, normal = normal, distance = enter, collider = c });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}
	}
}
