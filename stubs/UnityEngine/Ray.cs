// Stand-in for the game engine (UnityEngine): a ray, keeps its origin and direction (normalized).
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}
}
