// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, position, rotation, scale). Not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;

		internal Transform() { }

		// Hierarchy
		public Transform parent
		{
			get { return parentField; }
			set
			{
				if (ReferenceEquals(value, parentField))
					return;
				for (Transform p = value; p != null; p = p.parentField)
					if (ReferenceEquals(p, this))
						return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (parentField != null)
					parentField.children.Remove(this);
				else
					Host.roots.Remove(go);
				parentField = value;
				if (value != null)
					value.children.Add(this);
				else
					Host.roots.Add(go);
				localRot = value == null ? rot : Inverse(value.rotation) * rot;
				localPos = value == null ? pos : value.InverseTransformPoint(pos);
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				if (go.activeInHierarchy)
					Host.RunPendingAwakes();
			}
		}

		public Transform root { get { return parentField == null ? this : parentField.root; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, unlike Unity,
		/// which throws its own "Transform child out of bounds" exception.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.parentField)
				if (ReferenceEquals(t, parent))
					return true;
			return false;
		}

		// A child by name or path "A/B"; a leading "/" starts from the scene's roots.
		public Transform Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			Transform t = null;
			int i = 0;
			if (name.StartsWith("/"))
			{
				foreach (GameObject g in Host.roots)
					if (g.name == parts[0] && !g.destroyed)
					{
						t = g.transform;
						break;
					}
				i = 1;
			}
			else
				t = this;
			for (; i < parts.Length && t != null; i++)
				t = t.FindChildNamed(parts[i]);
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal Transform FindChildNamed(string name)
		{
			foreach (Transform c in children)
				if (c.go.name == name && !c.destroyed)
					return c;
			return null;
		}

		// Local and world pose
		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position
		{
			get { return parentField == null ? localPos : parentField.TransformPoint(localPos); }
			set { localPos = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentField == null ? localRot : parentField.rotation * localRot; }
			set { localRot = parentField == null ? value : Inverse(parentField.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return parentField == null ? localScl : Vector3.Scale(parentField.lossyScale, localScl); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScl);
				return parentField == null ? local : parentField.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		// Conversions between this transform's space and world space
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
			return parentField == null ? v : parentField.TransformPoint(v);
		}

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentField != null)
				p = parentField.InverseTransformPoint(p);
			Vector3 v = Inverse(localRot) * (p - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public Vector3 InverseTransformDirection(Vector3 d) { return Inverse(rotation) * d; }
		public Vector3 InverseTransformDirection(float x, float y, float z) { return InverseTransformDirection(new Vector3(x, y, z)); }

		// Movement
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				localRot = localRot * q;
			else
				rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// Unity 4: turns about an axis given in this transform's own space, by an angle in radians.
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			localRot = localRot * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f)
				rotation = Quaternion.LookRotation(dir, worldUp);
		}

		static Quaternion Inverse(Quaternion q) { return Quaternion.Inverse(q); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
	}
}
