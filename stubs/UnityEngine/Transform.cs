// Stand-in for the Unity engine's Transform (the engine can't be had here): world positions through
// the parent chain and named children. Rotation and scale are kept but not applied.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Position and place in the hierarchy of a GameObject.
	/// </summary>
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		private Vector3 local;

		public Vector3 eulerAngles;

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; Physics.version++; }
		}

		/// <summary>
		/// The world position; children move with their parent.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		/// <summary>
		/// A direct child by name, active or not.
		/// </summary>
		public Transform Find(string _name)
		{
			return children.Find(_child => _child.name == _name);
		}

		public Transform FindChild(string _name)
		{
			return Find(_name);
		}

		internal Transform Root()
		{
			return parentTransform == null ? this : parentTransform.Root();
		}
	}
}
