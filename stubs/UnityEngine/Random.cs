// Stand-in for the game engine (UnityEngine): random numbers, from a System.Random underneath.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		// 0..1, both ends included.
		public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));

		// The maximum is excluded; an empty range gives min.
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;

		// The maximum is included.
		public static float Range(float min, float max) => min + (max - min) * value;

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 v;
				do v = insideUnitSphere;
				while (v.sqrMagnitude < 1e-4f);
				return v.normalized;
			}
		}

		// Uniform over all rotations.
		public static Quaternion rotation
		{
			get
			{
				double u1 = rng.NextDouble(), a = rng.NextDouble() * 2 * System.Math.PI, b = rng.NextDouble() * 2 * System.Math.PI;
				float s1 = (float)System.Math.Sqrt(1 - u1), s2 = (float)System.Math.Sqrt(u1);
				return new Quaternion(s1 * (float)System.Math.Sin(a), s1 * (float)System.Math.Cos(a),
					s2 * (float)System.Math.Sin(b), s2 * (float)System.Math.Cos(b));
			}
		}
	}
}
