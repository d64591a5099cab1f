// Stand-in for the Unity engine (UnityEngine): cameras and their projection. Not Unity's code.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		float aspectSet;

		// Unity 4's older name for fieldOfView.
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		// Width over height of the target, unless a script has set it.
		public float aspect
		{
			get { return aspectSet > 0f ? aspectSet : pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; }
			set { aspectSet = value; }
		}

		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		// Half the view's height at distance z in front of the camera (perspective), or half the view's size (orthographic).
		float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		// Camera space: x right, y up, z = distance along the camera's forward.
		Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		Vector3 ToWorld(Vector3 local) { return transform.position + transform.rotation * local; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = ToCamera(position);
			float hh = HalfHeight(c.z);
			return new Vector3(0.5f + 0.5f * c.x / (hh * aspect), 0.5f + 0.5f * c.y / hh, c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfHeight(position.z);
			return ToWorld(new Vector3((position.x - 0.5f) * 2f * hh * aspect, (position.y - 0.5f) * 2f * hh, position.z));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		// From the near plane, away from the camera through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.rotation * Vector3.forward : (near - transform.position).normalized;
			return new Ray(near, direction);
		}
	}
}
