// Stand-in for the Unity engine: Bounds (axis-aligned box).
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		// Grows the size by amount on each axis (half of it on each side).
		public void Expand(Vector3 amount)
		{
			extents += amount * 0.5f;
		}
	}
}
