// Stand-in for the Unity engine: Collider, BoxCollider, WheelCollider (axis-aligned bounds from the transform; wheels push, brake and steer their body), Collision, ContactPoint.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		// A plain collider is the unit box of its transform.
		public virtual Bounds bounds
		{
			get { return BoxBounds(transform, Vector3.zero, Vector3.one); }
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return enabled && gameObject.activeInHierarchy && Physics.HitBounds(this, ray.origin, ray.direction, 0f, distance, ref hitInfo);
		}

		// World axis-aligned box around a local box (center, size) of the transform, rotated and scaled.
		internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 scale = t.lossyScale;
			Quaternion rotation = t.rotation;
			Vector3 half = Vector3.Scale(size, scale) * 0.5f;
			Vector3 extents = Abs(rotation * Vector3.right) * Mathf.Abs(half.x)
				+ Abs(rotation * Vector3.up) * Mathf.Abs(half.y)
				+ Abs(rotation * Vector3.forward) * Mathf.Abs(half.z);
			return new Bounds(t.position + rotation * Vector3.Scale(center, scale), extents * 2f);
		}

		static Vector3 Abs(Vector3 v)
		{
			return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return BoxBounds(transform, center, size); }
		}
	}

	// Holds the values set on it; rpm follows the body's speed along the wheel's forward direction.
	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;

		public float rpm
		{
			get
			{
				Rigidbody body = attachedRigidbody;
				if (body == null || radius <= 0f)
					return 0f;
				float forwardSpeed = Vector3.Dot(body.velocity, transform.forward);
				return forwardSpeed / (2f * Mathf.PI * radius) * 60f;
			}
		}

		// Our own, called by Physics.Step: the wheel stands on the ground under its (free) body. Its
		// brakeTorque / radius slows the body along the wheel, down to a stop; then its motorTorque /
		// radius pushes the body along the wheel's steered heading, turning it about its up axis when
		// the wheel is off centre. The wheels keep the body from sliding sideways, and a steered wheel
		// on a moving body turns it so that the wheel rolls along its heading.
		internal void Roll(float dt)
		{
			Rigidbody body = attachedRigidbody;
			if (body == null || body.isKinematic || radius <= 0f)
				return;
			Transform hull = body.transform;
			float along = Vector3.Dot(body.velocity, transform.forward);
			body.velocity -= transform.forward * (Mathf.Sign(along) * Mathf.Min(Mathf.Abs(along), brakeTorque / radius / body.mass * dt));
			Vector3 push = Quaternion.AngleAxis(steerAngle, hull.up) * transform.forward * (motorTorque / radius / body.mass * dt);
			body.velocity += push;
			body.angularVelocity += hull.up * Vector3.Dot(Vector3.Cross(transform.position - hull.position, push), hull.up);
			body.velocity -= hull.right * Vector3.Dot(body.velocity, hull.right);
			float arm = Vector3.Dot(transform.position - hull.position, hull.forward);
			if (steerAngle != 0f && arm != 0f)
				body.angularVelocity = hull.up * (Vector3.Dot(body.velocity, hull.forward) * Mathf.Tan(steerAngle * Mathf.Deg2Rad) / arm);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;          // points from the other collider towards this one
	}

	// What one side of a contact is told about the other side.
	public class Collision
	{
		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }

		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		// The object of the other side's body when it has one, else of its collider.
		public GameObject gameObject { get { return transform.gameObject; } }
		public Transform transform { get { Rigidbody body = rigidbody; return body != null ? body.transform : collider.transform; } }

		internal Collision(Collider other, ContactPoint contact)
		{
			collider = other;
			contacts = new ContactPoint[] { contact };
		}
	}
}
