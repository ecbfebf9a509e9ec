// Stand-in for the Unity engine: Rigidbody (velocity and spin moved each fixed step by Physics.Step), ForceMode, RigidbodyConstraints.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Lacks Unity's Acceleration and VelocityChange modes. Change treats every mode but Impulse as
	/// Force.
	/// </summary>
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;      // radians per second, world axes
		public float mass = 1f;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic = false;
		public RigidbodyConstraints constraints = RigidbodyConstraints.None;
		public Vector3 centerOfMass;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Changes velocity even when isKinematic is set, whereas Unity does not move a
			// kinematic body by forces.
			velocity += Change(force, mode);
		}

		// The inertia is taken as the mass about every axis.
		public void AddTorque(Vector3 torque)
		{
			angularVelocity += Change(torque, ForceMode.Force);
		}

		public void AddTorque(float x, float y, float z)
		{
			AddTorque(new Vector3(x, y, z));
		}

		public void MoveRotation(Quaternion rotation)
		{
			transform.rotation = rotation;
		}

		Vector3 Change(Vector3 amount, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Impulse: return amount / mass;
				default: return amount / mass * Time.fixedDeltaTime;
			}
		}

		// One fixed step of motion: gravity, drag, constraints, then position and rotation.
		internal void Integrate(float dt)
		{
			if (useGravity)
				velocity += Physics.gravity * dt;
			velocity *= 1f / (1f + dt * drag);
			angularVelocity *= 1f / (1f + dt * angularDrag);
			velocity = Freeze(velocity, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
			angularVelocity = Freeze(angularVelocity, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
			if (velocity != Vector3.zero)
				transform.position += velocity * dt;
			float speed = angularVelocity.magnitude;
			if (speed > 0f)
				transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * transform.rotation;
		}

		Vector3 Freeze(Vector3 v, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z)
		{
			if ((constraints & x) != 0) v.x = 0f;
			if ((constraints & y) != 0) v.y = 0f;
			if ((constraints & z) != 0) v.z = 0f;
			return v;
		}
	}
}
