// Stand-in for the Unity engine's Object (the engine can't be had here): names, copies, deferred
// destroys and the engine's null checks, written from the project's callers.

namespace UnityEngine
{
	/// <summary>
	/// Base of everything in the scene. A destroyed object compares equal to null and is false.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object _a, Object _b)
		{
			bool aNull = (object)_a == null || _a.destroyed;
			bool bNull = (object)_b == null || _b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(_a, _b);
		}

		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }

		public static implicit operator bool(Object _o) { return _o != null; }

		public override bool Equals(object _o) { return ReferenceEquals(this, _o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Copies a GameObject with its children and their components into the scene, named
		/// original name + "(Clone)" and placed at _position.
		/// </summary>
		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			GameObject copy = ((GameObject)_original).Copy(null);
			copy.name = _original.name + "(Clone)";
			copy.transform.position = _position;
			return copy;
		}

		/// <summary>
		/// Removes a GameObject (with its children) or a component at the end of the frame.
		/// </summary>
		public static void Destroy(Object _obj)
		{
			if ((object)_obj != null)
			{
				Host.destroys.Add(_obj);
			}
		}

		/// <summary>
		/// Keeps the object when a scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object _obj)
		{
			GameObject go = _obj as GameObject ?? ((Component)_obj).gameObject;
			go.transform.Root().gameObject.kept = true;
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class HideInInspector : System.Attribute
	{
	}
}
