// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, textures, meshes, lights, projectors, text meshes, GL, Graphics and Gizmos. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's rendering classes as plain data holders. Materials keep named properties in
	/// dictionaries, textures keep their size and in-memory pixels, and meshes keep copied arrays.
	/// Renderers make per-renderer material copies the first time material or materials is read.
	/// GL, Graphics, Gizmos and SetPass draw nothing; the only engine link is Renderer.EngineTick,
	/// which sends OnBecameVisible or OnBecameInvisible when the enabled-and-active state flips.
	/// </summary>
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum LightType { Spot, Directional, Point, Area }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name yields a shader, cached so the same name returns the same object; Unity's
		/// Shader.Find returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader shader;
			if (!found.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				found[name] = shader;
			}
			return shader;
		}

		/// <summary>
		/// Always true in this stub; in Unity it depends on the graphics hardware.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Shader shader;
		public int renderQueue = 2000;

		public Material(Shader shader)
		{
			this.shader = shader;
			if (shader != null)
				name = shader.name;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			vectors = new Dictionary<string, Vector4>(source.vectors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		static T Get<T>(Dictionary<string, T> values, string name, T fallback)
		{
			T value;
			return values.TryGetValue(name, out value) ? value : fallback;
		}

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return Get(floats, name, 0f); }
		// A shader's colour properties start out white.
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return Get(colors, name, Color.white); }
		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public Vector4 GetVector(string name) { return Get(vectors, name, Vector4.zero); }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { return Get(textures, name, null); }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { return Get(offsets, name, Vector2.zero); }

		/// <summary>
		/// Nothing is rendered; any pass index returns true.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public class Texture : Object
	{
		internal int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
		public TextureWrapMode wrapMode;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		public TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		/// <summary>
		/// The mipmap argument is ignored.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width;
			h = height;
			this.format = format;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < w && y < h)
				pixels[y * w + x] = color;
		}

		// Outside the texture, the wrap mode picks the pixel: repeated or clamped to the edge.
		public Color GetPixel(int x, int y)
		{
			if (w == 0 || h == 0)
				return new Color(0f, 0f, 0f, 0f);
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % w) + w) % w;
				y = ((y % h) + h) % h;
			}
			else
			{
				x = Mathf.Clamp(x, 0, w - 1);
				y = Mathf.Clamp(y, 0, h - 1);
			}
			return pixels[y * w + x];
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length < pixels.Length)
				throw new ArgumentException("SetPixels: the array must hold width*height colours");
			Array.Copy(colors, pixels, pixels.Length);
		}

		/// <summary>
		/// Empty: there is no GPU copy to update, whereas Unity's Apply uploads the pixel changes
		/// to the graphics card.
		/// </summary>
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public bool isPowerOfTwo;

		public RenderTexture(int width, int height, int depth)
		{
			w = width;
			h = height;
			this.depth = depth;
			isPowerOfTwo = IsPow2(width) && IsPow2(height);
		}

		static bool IsPow2(int n) { return n > 0 && (n & (n - 1)) == 0; }

		public static RenderTexture active;
		/// <summary>
		/// Reports success and allocates nothing; there are no pixels to read back.
		/// </summary>
		public bool Create() { return true; }
		public void Release() { }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector3[] norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		Color[] cols = new Color[0];
		List<int[]> subMeshes = new List<int[]> { new int[0] };
		public Bounds bounds;

		internal Mesh Copy()
		{
			Mesh m = new Mesh();
			m.name = name;
			m.verts = verts;
			m.norms = norms;
			m.uvs = uvs;
			m.cols = cols;
			m.subMeshes = new List<int[]>(subMeshes);
			m.bounds = bounds;
			return m;
		}

		// Arrays are copied in and out, as Unity does; the mesh never hands out its own storage.
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); RecalculateBounds(); } }
		public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = (Color[])value.Clone(); } }
		public int vertexCount { get { return verts.Length; } }

		public int[] triangles
		{
			get
			{
				List<int> all = new List<int>();
				foreach (int[] s in subMeshes)
					all.AddRange(s);
				return all.ToArray();
			}
			set
			{
				subMeshes = new List<int[]> { (int[])value.Clone() };
			}
		}

		public int subMeshCount
		{
			get { return subMeshes.Count; }
			set
			{
				while (subMeshes.Count < value)
					subMeshes.Add(new int[0]);
				if (value >= 1 && subMeshes.Count > value)
					subMeshes.RemoveRange(value, subMeshes.Count - value);
			}
		}

		public int[] GetTriangles(int submesh) { return (int[])subMeshes[submesh].Clone(); }

		public void Clear()
		{
			verts = new Vector3[0];
			norms = new Vector3[0];
			uvs = new Vector2[0];
			cols = new Color[0];
			subMeshes = new List<int[]> { new int[0] };
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (verts.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			bounds = Enclose(verts);
		}

		internal static Bounds Enclose(Vector3[] points)
		{
			Vector3 min = points[0], max = points[0];
			foreach (Vector3 p in points)
			{
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class MeshFilter : Component
	{
		Mesh shared;
		bool ownsMesh;

		public Mesh sharedMesh { get { return shared; } set { shared = value; ownsMesh = false; } }

		// The first read makes this filter's own copy of the shared mesh, as Unity does.
		public Mesh mesh
		{
			get
			{
				if (!ownsMesh)
				{
					shared = shared == null ? new Mesh() : shared.Copy();
					ownsMesh = true;
				}
				return shared;
			}
			set
			{
				shared = value;
				ownsMesh = true;
			}
		}

		internal override void EngineCloned(Component source) { ownsMesh = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];
		List<Material> own = new List<Material>();
		bool wasVisible;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				if (shared.Length == 0)
					shared = new Material[1];
				shared[0] = value;
			}
		}

		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); } }

		// Reading material(s) gives this renderer its own copies of the shared materials, as Unity does.
		Material Instance(int i)
		{
			Material m = shared[i];
			if (m != null && !own.Contains(m))
			{
				string baseName = m.name;
				m = new Material(m);
				m.name = baseName + " (Instance)";
				own.Add(m);
				shared[i] = m;
			}
			return m;
		}

		public Material material
		{
			get { return shared.Length > 0 ? Instance(0) : null; }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < shared.Length; i++)
					Instance(i);
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); }
		}

		// World-space box of the mesh (a unit box without one) through the transform.
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Bounds local = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 a = local.min, b = local.max;
				Vector3[] corners = new Vector3[8];
				for (int i = 0; i < 8; i++)
					corners[i] = m.MultiplyPoint3x4(new Vector3((i & 1) == 0 ? a.x : b.x, (i & 2) == 0 ? a.y : b.y, (i & 4) == 0 ? a.z : b.z));
				return Mesh.Enclose(corners);
			}
		}

		// Nothing is culled: a renderer is visible while it is enabled on an active object.
		public bool isVisible { get { return enabled && go != null && go.activeInHierarchy; } }

		internal override void EngineTick(float dt)
		{
			bool visible = isVisible;
			if (visible == wasVisible)
				return;
			wasVisible = visible;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.enabled && Alive(b))
					Host.Call(b, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}

		internal override void EngineCloned(Component source)
		{
			shared = (Material[])shared.Clone();
			own = new List<Material>();
			wasVisible = false;
		}
	}

	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float shadowStrength = 1f;
	}

	public class Projector : Behaviour
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public float lineSpacing = 1f;
		public TextAlignment alignment;
		public TextAnchor anchor;
	}

	public static class GL
	{
		public const int QUADS = 7;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { Blit(source, dest, mat, -1); }

		/// <summary>
		/// Only the material's main texture is set; dest is never written, whereas Unity draws
		/// source into dest.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
		{
			if (mat != null)
				mat.mainTexture = source;
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
