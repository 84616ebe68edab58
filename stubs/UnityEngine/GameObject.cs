// Stand-in for UnityEngine.GameObject: a named node of the scene with a Transform, components,
// a tag and an active flag. Inactive objects and their children are skipped by the
// GetComponent(s)InChildren searches, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeself = true;
		internal bool awoken;
		internal bool persistent;

		/// <summary>
		/// Any string is accepted as a tag in this stub, whereas Unity rejects a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return activeself; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (!t.gameObject.activeself) return false;
				}
				return !destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (activeself == value) return;
			bool was = activeInHierarchy;
			activeself = value;
			if (!was && activeInHierarchy) Engine.Activated(this);
			else if (was && !activeInHierarchy) Engine.Deactivated(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
			{
				if (GetComponent(req.type) == null) AddComponent(req.type);
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (awoken && activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault(c => !((Object)(object)c).destroyed);
		}

		public T[] GetComponents<T>() where T : class
		{
			return components.OfType<T>().Where(c => !((Object)(object)c).destroyed).ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			if (activeInHierarchy) Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : class
		{
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeself) Collect(child.gameObject, found);
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// A tag that no object carries gives null here, and so does one that is not defined, where
		/// Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>Calls the named method on every script of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
			{
				if (!mb.destroyed) Engine.Call(mb, methodName, value);
			}
		}
	}
}
