// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (the engine can't be had
// here): component lookup, enabling, and coroutines that Host.Frame runs.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// A copy with the same field values, on _owner.
		/// </summary>
		internal virtual Component Copy(GameObject _owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = _owner;
			return copy;
		}
	}

	/// <summary>
	/// A component that can be turned on and off.
	/// </summary>
	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// A script. Host.Frame calls its Start, Update and OnGUI, found by name.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component Copy(GameObject _owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy(_owner);
			copy.started = false;
			return copy;
		}

		/// <summary>
		/// Starts the IEnumerator method of that name, private ones included.
		/// </summary>
		public void StartCoroutine(string _methodName)
		{
			StartCoroutine((IEnumerator)Host.Method(GetType(), _methodName).Invoke(this, null));
		}

		/// <summary>
		/// Runs the body up to its first yield now; the rest runs in later frames.
		/// </summary>
		public void StartCoroutine(IEnumerator _routine)
		{
			Host.Step(new Host.Routine { owner = this, body = _routine });
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float _seconds)
		{
			seconds = _seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
