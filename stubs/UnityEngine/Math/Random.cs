// Stand-in for the Unity engine: Random (random numbers and points).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random(Environment.TickCount);

		// 0..1, both ends included.
		public static float value
		{
			get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); }
		}

		// min..max, both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min included, max excluded; min when they are equal.
		public static int Range(int min, int max)
		{
			if (min < max)
				return rng.Next(min, max);
			if (min > max)
				return min - rng.Next(0, min - max);
			return min;
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f)
						return p;
				}
			}
		}
	}
}
