// Stand-in for UnityEngine.Transform: the place of an object in the hierarchy and in 2D space.
// Enumerating a Transform gives all of its direct children, inactive ones too. Positions add up
// along the parents; rotation and scale are kept but do not change positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentt;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return parentt; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				Vector3 world = position;
				SetParentRaw(value);
				position = world;
				if (!was && gameObject.activeInHierarchy) Engine.Activated(gameObject);
				else if (was && !gameObject.activeInHierarchy) Engine.Deactivated(gameObject);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentt != null) parentt.children.RemoveAll(t => ReferenceEquals(t, this));
			parentt = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 position
		{
			get { return parentt == null ? localPosition : parentt.position + localPosition; }
			set { localPosition = parentt == null ? value : value - parentt.position; }
		}

		public Quaternion rotation
		{
			get { return parentt == null ? localRotation : Quaternion.Euler(parentt.rotation.eulerAngles + localRotation.eulerAngles); }
			set { localRotation = parentt == null ? value : Quaternion.Euler(value.eulerAngles - parentt.rotation.eulerAngles); }
		}

		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = Quaternion.Euler(localRotation.eulerAngles + axis * angle);
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
