// Stand-in for Unity 4's Standard Assets that the game's scripts use: image effects (camera components that draw nothing here) and MeshCombineUtility. Not Unity's code.
using System.Collections.Generic;
using UnityEngine;

public class MotionBlur : MonoBehaviour { public float blurAmount = 0.8f; }
public class BlurEffect : MonoBehaviour { }
public class GrayscaleEffect : MonoBehaviour { }
public class AntialiasingAsPostEffect : MonoBehaviour { }
public class Vignetting : MonoBehaviour { public float intensity = 0.375f; }

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// One mesh of all instances: vertices and normals moved by each instance's matrix, triangles of its sub-mesh.
	// Strips are not generated; the triangle list draws the same.
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		List<Vector3> vertices = new List<Vector3>(), normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		bool hasNormals = false, hasUv = false;
		foreach (MeshInstance c in combines)
		{
			if (c.mesh == null)
				continue;
			int start = vertices.Count;
			Vector3[] v = c.mesh.vertices, n = c.mesh.normals;
			Vector2[] t = c.mesh.uv;
			hasNormals |= n.Length == v.Length;
			hasUv |= t.Length == v.Length;
			for (int i = 0; i < v.Length; i++)
			{
				vertices.Add(c.transform.MultiplyPoint(v[i]));
				normals.Add(n.Length == v.Length ? c.transform.MultiplyVector(n[i]).normalized : Vector3.zero);
				uv.Add(t.Length == v.Length ? t[i] : Vector2.zero);
			}
			foreach (int i in c.mesh.GetTriangles(c.subMeshIndex))
				triangles.Add(start + i);
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		if (hasNormals)
			mesh.normals = normals.ToArray();
		if (hasUv)
			mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		mesh.RecalculateBounds();
		return mesh;
	}
}
