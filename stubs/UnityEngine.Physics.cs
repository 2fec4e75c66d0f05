// Stand-in for Unity's physics (namespace UnityEngine): no simulation. A Collider is a world
// axis-aligned box around its object's position; rays hit boxes, and EngineHost sends the trigger and
// collision messages when two boxes begin to overlap. A Rigidbody only keeps its velocity.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		internal bool Overlaps(Collider other)
		{
			Vector3 a0 = min, a1 = max, b0 = other.min, b1 = other.max;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}

		internal bool Holds(Vector3 p)
		{
			Vector3 a0 = min, a1 = max;
			return a0.x < p.x && p.x < a1.x && a0.y < p.y && p.y < a1.y && a0.z < p.z && p.z < a1.z;
		}

		// Distance along the unit direction at which the ray enters this box, or null.
		internal float? Entry(Vector3 origin, Vector3 direction)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return null;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : (float?)null;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += force; }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// The nearest active collider the ray enters within maxDistance; a box that holds the origin
		// is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Vector3 unit = direction / direction.magnitude;
			foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => !c.Holds(origin)))
			{
				float? entry = c.Entry(origin, unit);
				if (entry <= maxDistance && (hitInfo.collider == null || entry < hitInfo.distance))
				{
					hitInfo = new RaycastHit { collider = c, distance = entry.Value, point = origin + unit * entry.Value };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
