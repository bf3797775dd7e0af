// Stand-in for the Unity engine's Vector3 and Quaternion (the engine can't be had here).
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x; y = _y; z = _z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }

		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }

		public static Vector3 operator *(Vector3 _a, float _f) { return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f); }

		/// <summary>
		/// Equal when less than 0.00001 apart.
		/// </summary>
		public static bool operator ==(Vector3 _a, Vector3 _b) { return Distance(_a, _b) < 1e-5f; }

		public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }

		/// <summary>
		/// Equals is approximate here, unlike Unity's, which compares components exactly.
		/// </summary>
		public override bool Equals(object _o) { return _o is Vector3 && this == (Vector3)_o; }

		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static float Distance(Vector3 _a, Vector3 _b)
		{
			Vector3 d = _a - _b;
			return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// Holds no components, unlike Unity's identity of (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}
}
