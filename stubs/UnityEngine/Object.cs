// Stand-in for UnityEngine.Object: the base of every engine object. A destroyed object compares
// equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextid;
		readonly int instanceid = ++nextid;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() { return instanceid; }

		public override string ToString() { return name; }

		public static bool operator ==(Object a, Object b)
		{
			bool anull = ReferenceEquals(a, null) || a.destroyed;
			bool bnull = ReferenceEquals(b, null) || b.destroyed;
			if (anull || bnull) return anull && bnull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return instanceid; }

		/// <summary>Destroys a GameObject with its children, or one component, at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.DestroyLater(obj);
		}

		/// <summary>Keeps the object's root alive across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			// Here the root of a child object is marked to stay, while Unity works only on root
			// objects and gives a warning for a child.
			Transform root = go.transform;
			while (root.parent != null) root = root.parent;
			root.gameObject.persistent = true;
		}

		/// <summary>Every live component of type T on an active object.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			// Only components are searched, so FindObjectsOfType<GameObject> gives an empty array
			// here, while Unity returns the active GameObjects.
			return Engine.AllObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components).OfType<T>().Where(c => c != null).ToArray();
		}

		/// <summary>Copies a GameObject with its children; references inside the copy point at the copy.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
			{
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			}
			Engine.Activated(copy);
			return original is GameObject ? (T)(Object)copy : (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeself = source.activeself;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localRotation = source.transform.localRotation;
			if (parent != null) copy.transform.SetParentRaw(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform)
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.GetCustomAttribute<NonSerializedAttribute>() != null || f.IsInitOnly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object)
			{
				return map.TryGetValue(value, out object mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && type.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (type.IsValueType || type.GetCustomAttribute<SerializableAttribute>() != null)
			{
				object copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					f.SetValue(copy, Remap(f.GetValue(value), map));
				}
				return copy;
			}
			// Any other reference, such as a dictionary or an instance of a class without
			// Serializable, is shared with the copy here. Unity does not serialize such fields, so
			// its copy keeps the value the field initializer gives.
			return value;
		}
	}
}
