// Stand-ins for the engine's 2D colliders. A collider covers a box around its object's position;
// Engine.Tap gives a tap to the front-most (lowest z) enabled collider under the point.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(100, 100);

		/// <summary>2D bounds: the z extent is unlimited, so only x and y decide containment.</summary>
		public override Bounds bounds
		{
			get { return new Bounds(transform.position, new Vector3(size.x, size.y, float.PositiveInfinity)); }
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents { get { return size * 0.5f; } }

		public bool Contains(Vector3 point)
		{
			Vector3 e = extents;
			return System.Math.Abs(point.x - center.x) <= e.x && System.Math.Abs(point.y - center.y) <= e.y
				&& System.Math.Abs(point.z - center.z) <= e.z;
		}
	}
}
