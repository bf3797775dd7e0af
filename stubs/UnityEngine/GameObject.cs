// Stand-in for the Unity engine's GameObject (the engine can't be had here). `new GameObject(name)`
// is a scene object; the host turns one into a prefab, a template outside the scene that only
// Instantiate copies, with the stand-in-only call Host.Prefab(gameObject).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A named, tagged object in the scene holding a Transform and other components.
	/// </summary>
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		private bool active = true;

		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string _name)
		{
			name = _name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		internal bool activeSelf { get { return active; } }

		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool _value)
		{
			active = _value;
			Physics.version++;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Physics.version++;
			return component;
		}

		/// <summary>
		/// The first component of type T, a subclass counting.
		/// </summary>
		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// The first component of type T on this object or an active child, depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found == null && child.gameObject.activeSelf)
				{
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		/// <summary>
		/// An active scene object with that name.
		/// </summary>
		public static GameObject Find(string _name)
		{
			return Host.scene.FirstOrDefault(_go => _go.name == _name && _go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string _tag)
		{
			return Host.scene.FirstOrDefault(_go => _go.tag == _tag && _go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string _tag)
		{
			return Host.scene.Where(_go => _go.tag == _tag && _go.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// Copies this object, its children and their components into the scene under _parent.
		/// </summary>
		internal GameObject Copy(Transform _parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = _parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component component in components)
			{
				if (!(component is Transform))
				{
					copy.components.Add(component.Copy(copy));
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Marks this object and its children destroyed and takes them out of the scene.
		/// </summary>
		internal void Remove()
		{
			destroyed = true;
			foreach (Component component in components)
			{
				component.destroyed = true;
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Remove();
			}
		}
	}
}
