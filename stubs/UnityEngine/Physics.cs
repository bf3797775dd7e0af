// Stand-in for the Unity engine's physics (the engine can't be had here): box colliders around their
// object's position and rays that find the nearest one. Rotation and scale are ignored.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// A box of size around its object's position.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>
		/// Bumped whenever something moves, appears or goes, so the cell index is built again.
		/// </summary>
		internal static int version;
		private static int indexVersion = -1;
		private static Dictionary<(int, int), List<BoxCollider>> cells = new Dictionary<(int, int), List<BoxCollider>>();
		private static List<BoxCollider> all = new List<BoxCollider>();

		/// <summary>
		/// The nearest enabled collider of an active scene object that the ray meets; a box that
		/// holds the origin is met at distance 0.
		/// </summary>
		public static bool Raycast(Vector3 _origin, Vector3 _direction, out RaycastHit _hit)
		{
			_hit = new RaycastHit();
			if (indexVersion != version)
			{
				Index();
			}
			List<BoxCollider> candidates = all;
			if (_direction.x == 0 && _direction.y == 0)
			{
				cells.TryGetValue((Cell(_origin.x), Cell(_origin.y)), out candidates);
			}
			if (candidates == null)
			{
				return false;
			}
			float nearest = float.MaxValue;
			foreach (BoxCollider box in candidates)
			{
				float distance;
				if (box.enabled && !box.destroyed && box.gameObject.activeInHierarchy && Meets(box, _origin, _direction, out distance) && distance < nearest)
				{
					nearest = distance;
					_hit.transform = box.transform;
				}
			}
			return _hit.transform != null;
		}

		private static int Cell(float _v)
		{
			return (int)System.Math.Floor(_v + 0.5f);
		}

		private static void Index()
		{
			cells.Clear();
			all.Clear();
			foreach (GameObject go in Host.scene)
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null)
				{
					continue;
				}
				all.Add(box);
				Vector3 p = go.transform.position;
				for (int x = Cell(p.x - box.size.x / 2); x <= Cell(p.x + box.size.x / 2); x++)
				{
					for (int y = Cell(p.y - box.size.y / 2); y <= Cell(p.y + box.size.y / 2); y++)
					{
						if (!cells.ContainsKey((x, y)))
						{
							cells[(x, y)] = new List<BoxCollider>();
						}
						cells[(x, y)].Add(box);
					}
				}
			}
			indexVersion = version;
		}

		/// <summary>
		/// Slab test of the ray against the box; _distance is where it enters, 0 when inside.
		/// </summary>
		private static bool Meets(BoxCollider _box, Vector3 _origin, Vector3 _direction, out float _distance)
		{
			Vector3 p = _box.transform.position;
			float[] o = { _origin.x, _origin.y, _origin.z }, d = { _direction.x, _direction.y, _direction.z };
			float[] c = { p.x, p.y, p.z }, h = { _box.size.x / 2, _box.size.y / 2, _box.size.z / 2 };
			float enter = 0, exit = float.MaxValue;
			_distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < c[i] - h[i] || o[i] > c[i] + h[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
				enter = System.Math.Max(enter, System.Math.Min(t1, t2));
				exit = System.Math.Min(exit, System.Math.Max(t1, t2));
			}
			_distance = enter;
			return enter <= exit;
		}
	}
}
