// Stand-in for the Unity engine's player loop (the engine can't be had here). The host drives it
// with the stand-in-only calls below: Host.Prefab makes a prefab, Host.Frame runs one frame,
// Host.sceneBuilder builds the scene again when a scene loads, Host.Reset empties the world.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The scene, the frame and the coroutines.
	/// </summary>
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float until;
			public int frame;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroys = new List<Object>();
		private static List<Routine> routines = new List<Routine>();
		private static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
		internal static bool loadScene;

		/// <summary>
		/// Builds the scene again after Application.LoadLevel.
		/// </summary>
		public static System.Action sceneBuilder;

		/// <summary>
		/// What the GUI calls were given in the current frame.
		/// </summary>
		public static List<string> gui = new List<string>();

		/// <summary>
		/// Takes _go and its children out of the scene as a template that only Instantiate copies.
		/// </summary>
		public static void Prefab(GameObject _go)
		{
			scene.Remove(_go);
			foreach (Transform child in _go.transform.children)
			{
				Prefab(child.gameObject);
			}
			Physics.version++;
		}

		/// <summary>
		/// Empties the world: scene, kept objects, coroutines, time and the scene builder.
		/// </summary>
		public static void Reset()
		{
			scene.Clear();
			destroys.Clear();
			routines.Clear();
			gui.Clear();
			loadScene = false;
			sceneBuilder = null;
			Time.frameCount = 0;
			Physics.version++;
		}

		/// <summary>
		/// Runs one frame: pending Starts, Updates, due coroutines, OnGUI, end-of-frame coroutines,
		/// then the deferred destroys and any scene load.
		/// </summary>
		public static void Frame()
		{
			Time.frameCount++;
			List<MonoBehaviour> waiting;
			while ((waiting = Live().Where(_b => !_b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour behaviour in waiting)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Live().Where(_b => _b.started).ToList())
			{
				Call(behaviour, "Update");
			}
			foreach (Routine routine in routines.Where(_r => _r.wait is WaitForSeconds ? Time.time + 0.0001f >= _r.until : _r.wait == null && _r.frame < Time.frameCount).ToList())
			{
				Step(routine);
			}
			gui.Clear();
			foreach (MonoBehaviour behaviour in Live().Where(_b => _b.started).ToList())
			{
				Call(behaviour, "OnGUI");
			}
			foreach (Routine routine in routines.Where(_r => _r.wait is WaitForEndOfFrame).ToList())
			{
				Step(routine);
			}
			Remove(destroys);
			destroys.Clear();
			if (loadScene)
			{
				loadScene = false;
				Remove(scene.Where(_go => _go.transform.parent == null && !_go.kept).ToList<Object>());
				sceneBuilder?.Invoke();
			}
		}

		/// <summary>
		/// Enabled scripts on active scene objects, Start done or not.
		/// </summary>
		private static IEnumerable<MonoBehaviour> Live()
		{
			return scene.Where(_go => !_go.destroyed && _go.activeInHierarchy).SelectMany(_go => _go.components.OfType<MonoBehaviour>()).Where(_b => _b.enabled && !_b.destroyed);
		}

		/// <summary>
		/// Destroys GameObjects with their children, and components, then drops them from the
		/// scene and stops their coroutines.
		/// </summary>
		private static void Remove(List<Object> _objs)
		{
			if (_objs.Count == 0)
			{
				return;
			}
			foreach (Object obj in _objs.Where(_o => !_o.destroyed))
			{
				GameObject go = obj as GameObject;
				if ((object)go != null)
				{
					go.transform.parent?.children.Remove(go.transform);
					go.Remove();
				}
				else
				{
					Component component = (Component)obj;
					component.destroyed = true;
					component.gameObject.components.Remove(component);
				}
			}
			scene.RemoveAll(_go => _go.destroyed);
			routines.RemoveAll(_r => _r.owner.destroyed);
			Physics.version++;
		}

		/// <summary>
		/// The method of that name, the most derived declaration winning, private ones included.
		/// </summary>
		internal static MethodInfo Method(System.Type _type, string _name)
		{
			MethodInfo method;
			if (!methods.TryGetValue((_type, _name), out method))
			{
				for (System.Type t = _type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(_name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
				}
				methods[(_type, _name)] = method;
			}
			return method;
		}

		private static void Call(MonoBehaviour _behaviour, string _name)
		{
			MethodInfo method = Method(_behaviour.GetType(), _name);
			if (method != null && !_behaviour.destroyed)
			{
				try
				{
					method.Invoke(_behaviour, null);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield and notes what it waits for.
		/// </summary>
		internal static void Step(Routine _routine)
		{
			routines.Remove(_routine);
			if (_routine.owner.destroyed || !_routine.body.MoveNext())
			{
				return;
			}
			_routine.wait = _routine.body.Current;
			_routine.frame = Time.frameCount;
			if (_routine.wait is WaitForSeconds)
			{
				_routine.until = Time.time + ((WaitForSeconds)_routine.wait).seconds;
			}
			routines.Add(_routine);
		}
	}

	public static class Time
	{
		internal static int frameCount;

		/// <summary>
		/// Fixed: one frame is a twentieth of a second, with no real waiting.
		/// </summary>
		public static float deltaTime { get { return 0.05f; } }

		public static float time { get { return frameCount * deltaTime; } }
	}

	public static class Application
	{
		/// <summary>
		/// Loads the one scene again at the end of the frame.
		/// </summary>
		public static void LoadLevel(int _index)
		{
			Host.loadScene = true;
		}
	}

	public static class Debug
	{
		public static void Log(object _message)
		{
			System.Console.WriteLine(_message);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static void InitState(int _seed)
		{
			random = new System.Random(_seed);
		}

		/// <summary>
		/// _min to _max - 1; _min when _max is not above _min.
		/// </summary>
		public static int Range(int _min, int _max)
		{
			return _max <= _min ? _min : random.Next(_min, _max);
		}
	}
}
