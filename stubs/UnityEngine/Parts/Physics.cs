// Stand-in for the Unity engine: Physics (plain: bodies move by velocity, bounds-box raycasts, trigger/collision messages), RaycastHit, LayerMask.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				Rigidbody body = collider.attachedRigidbody;
				return body != null ? body.transform : collider.transform;
			}
		}
	}

	public struct LayerMask
	{
		// The engine's built-in layer names; the project defines no others here.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < names.Length; i++)
				if (names[i].Length > 0 && names[i] == layerName)
					return i;
			return -1;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Unordered collider pairs: those told to ignore each other, and those touching now (value: as triggers).
		static readonly HashSet<Pair> ignored = new HashSet<Pair>();
		static readonly Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			return Cast(ray.origin, ray.direction, 0f, distance, out hitInfo);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			direction = direction.normalized;
			foreach (Collider c in Colliders())
			{
				RaycastHit hit = new RaycastHit();
				if (HitBounds(c, origin, direction, 0f, distance, ref hit))
					hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			return Cast(origin, direction, radius, distance, out hitInfo);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add(new Pair(collider1, collider2));
		}

		// Our own, called by the frame loop each fixed step: rolls the wheels, moves the bodies, then sends
		// OnTriggerEnter/Exit and OnCollisionEnter/Exit for contacts that began or ended.
		public static void Step(float dt)
		{
			foreach (WheelCollider wheel in Object.FindObjectsOfType<WheelCollider>())
				if (wheel.enabled)
					wheel.Roll(dt);
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				if (!body.isKinematic && body.gameObject.activeInHierarchy)
					body.Integrate(dt);

			ignored.RemoveWhere(p => p.a == null || p.b == null);
			List<Collider> colliders = Colliders();
			int count = colliders.Count;
			Rigidbody[] bodies = new Rigidbody[count];
			Bounds[] boxes = new Bounds[count];
			for (int i = 0; i < count; i++)
			{
				bodies[i] = colliders[i].attachedRigidbody;
				boxes[i] = colliders[i].bounds;
			}
			Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
			for (int i = 0; i < count; i++)
			{
				Collider a = colliders[i];
				Rigidbody bodyA = bodies[i];
				for (int j = i + 1; j < count; j++)
				{
					Collider b = colliders[j];
					Rigidbody bodyB = bodies[j];
					if (bodyA == null && bodyB == null || ReferenceEquals(bodyA, bodyB))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Collisions need a body that is not kinematic; triggers need any body.
					if (!trigger && (bodyA == null || bodyA.isKinematic) && (bodyB == null || bodyB.isKinematic))
						continue;
					Pair pair = new Pair(a, b);
					if (!Overlap(boxes[i], boxes[j]) || ignored.Contains(pair))
						continue;
					now[pair] = trigger;
				}
			}

			List<Pair> ended = new List<Pair>();
			foreach (KeyValuePair<Pair, bool> old in touching)
			{
				bool trigger;
				if (!now.TryGetValue(old.Key, out trigger) || trigger != old.Value)
					ended.Add(old.Key);
			}
			foreach (Pair pair in ended)
			{
				bool trigger = touching[pair];
				touching.Remove(pair);
				// A collider that was destroyed, disabled or deactivated leaves without a message.
				if (Live(pair.a) && Live(pair.b))
					Send(pair, trigger, trigger ? "OnTriggerExit" : "OnCollisionExit");
			}
			foreach (KeyValuePair<Pair, bool> pair in now)
			{
				if (touching.ContainsKey(pair.Key))
					continue;
				touching[pair.Key] = pair.Value;
				Send(pair.Key, pair.Value, pair.Value ? "OnTriggerEnter" : "OnCollisionEnter");
			}
		}

		static void Send(Pair pair, bool trigger, string message)
		{
			if (trigger)
			{
				Tell(pair.a, message, pair.b);
				Tell(pair.b, message, pair.a);
				return;
			}
			Bounds boundsA = pair.a.bounds, boundsB = pair.b.bounds;
			Vector3 min = Vector3.Max(boundsA.min, boundsB.min), max = Vector3.Min(boundsA.max, boundsB.max);
			Vector3 point = (min + max) * 0.5f;
			// The normal runs along the axis of least overlap, from b towards a.
			Vector3 overlap = max - min, d = boundsA.center - boundsB.center, normal;
			if (overlap.x <= overlap.y && overlap.x <= overlap.z) normal = new Vector3(d.x >= 0f ? 1f : -1f, 0f, 0f);
			else if (overlap.y <= overlap.z) normal = new Vector3(0f, d.y >= 0f ? 1f : -1f, 0f);
			else normal = new Vector3(0f, 0f, d.z >= 0f ? 1f : -1f);
			ContactPoint forA = new ContactPoint { point = point, normal = normal };
			ContactPoint forB = new ContactPoint { point = point, normal = -normal };
			Tell(pair.a, message, new Collision(pair.b, forA));
			Tell(pair.b, message, new Collision(pair.a, forB));
		}

		// The message goes to the collider's object and, when different, to its body's object.
		static void Tell(Collider c, string message, object arg)
		{
			if (c == null)
				return;
			GameObject target = c.gameObject;
			Rigidbody body = c.attachedRigidbody;
			target.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (body != null && body.gameObject != target && body.gameObject != null)
				body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static bool Live(Collider c)
		{
			return c != null && c.enabled && c.gameObject.activeInHierarchy;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		// Enabled colliders on active objects; wheels only touch the ground and are left out.
		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled && !(c is WheelCollider) && c.gameObject.activeInHierarchy)
					list.Add(c);
			return list;
		}

		static bool Cast(Vector3 origin, Vector3 direction, float radius, float distance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			direction = direction.normalized;
			foreach (Collider c in Colliders())
			{
				RaycastHit hit = new RaycastHit();
				if (HitBounds(c, origin, direction, radius, distance, ref hit) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		// Ray (or a sphere of the radius swept along it) against the collider's bounds, grown by the
		// radius. A ray that starts inside the box does not hit it, as in the engine.
		internal static bool HitBounds(Collider c, Vector3 origin, Vector3 direction, float radius, float distance, ref RaycastHit hit)
		{
			Bounds b = c.bounds;
			Vector3 min = b.min - Vector3.one * radius, max = b.max + Vector3.one * radius;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = -1;
			float side = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				float entry = Mathf.Min(t1, t2), exit = Mathf.Max(t1, t2);
				if (entry > near)
				{
					near = entry;
					axis = i;
					side = d[i] > 0f ? -1f : 1f;
				}
				far = Mathf.Min(far, exit);
			}
			if (axis < 0 || near > far || near < 0f || near > distance)
				return false;
			float[] n = { 0f, 0f, 0f };
			n[axis] = side;
			hit.normal = new Vector3(n[0], n[1], n[2]);
			hit.point = origin + direction * near - hit.normal * radius;
			hit.distance = near;
			hit.collider = c;
			return true;
		}

		// An unordered pair of colliders, compared by reference.
		struct Pair : IEquatable<Pair>
		{
			public readonly Collider a, b;

			public Pair(Collider a, Collider b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals(Pair other)
			{
				return ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b) || ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a);
			}

			public override bool Equals(object obj) { return obj is Pair && Equals((Pair)obj); }

			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}
	}
}
