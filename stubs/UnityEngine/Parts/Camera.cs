// Stand-in for the Unity engine: Camera (a simple perspective projection of its own transform), GeometryUtility (frustum planes, box test).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;     // vertical, degrees
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;

		// Unity 4's older name of farClipPlane.
		public float far
		{
			get { return farClipPlane; }
			set { farClipPlane = value; }
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		// The enabled camera on an object tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (!c.enabled || !c.gameObject.activeInHierarchy)
						continue;
					if (c.CompareTag("MainCamera"))
						return c;
					if (first == null)
						first = c;
				}
				return first;
			}
		}

		// Screen pixels from the bottom left; z is the depth in front of the camera in world units.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfWidth = halfHeight * aspect;
			return new Vector3((local.x / halfWidth + 1f) * 0.5f * pixelWidth,
				(local.y / halfHeight + 1f) * 0.5f * pixelHeight, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfWidth = halfHeight * aspect;
			Vector3 local = new Vector3((position.x / pixelWidth * 2f - 1f) * halfWidth,
				(position.y / pixelHeight * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		// From the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 further = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(origin, further - origin);
		}
	}

	public static class GeometryUtility
	{
		// Left, right, bottom, top, near, far; normals point into the view volume.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Quaternion rotation = t.rotation;
			Vector3 position = t.position;
			float tanHalf = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = tanHalf * camera.aspect, h = tanHalf;
			Vector3 forward = rotation * Vector3.forward;
			return new Plane[]
			{
				Side(position, rotation, new Vector3(-w, -h, 1f), new Vector3(-w, h, 1f), forward),
				Side(position, rotation, new Vector3(w, h, 1f), new Vector3(w, -h, 1f), forward),
				Side(position, rotation, new Vector3(w, -h, 1f), new Vector3(-w, -h, 1f), forward),
				Side(position, rotation, new Vector3(-w, h, 1f), new Vector3(w, h, 1f), forward),
				new Plane(forward, position + forward * camera.nearClipPlane),
				new Plane(-forward, position + forward * camera.farClipPlane)
			};
		}

		// The plane through the camera and two frustum edges, turned to face the view direction.
		static Plane Side(Vector3 position, Quaternion rotation, Vector3 edge1, Vector3 edge2, Vector3 forward)
		{
			Vector3 normal = Vector3.Cross(rotation * edge1, rotation * edge2).normalized;
			if (Vector3.Dot(normal, forward) < 0f)
				normal = -normal;
			return new Plane(normal, position);
		}

		// False when the box lies wholly behind any plane.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 c = bounds.center, e = bounds.extents;
			foreach (Plane p in planes)
			{
				Vector3 n = p.normal;
				float reach = e.x * Mathf.Abs(n.x) + e.y * Mathf.Abs(n.y) + e.z * Mathf.Abs(n.z);
				if (Vector3.Dot(n, c) + p.distance + reach < 0f)
					return false;
			}
			return true;
		}
	}
}
