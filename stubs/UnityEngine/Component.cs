// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: what a script attached to a
// GameObject reaches, and its coroutines, which run on the simulated clock of Engine.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>
		/// Read-only in this stub, unlike Unity's Component.tag, which can also be set.
		/// </summary>
		public string tag { get { return gameObject.tag; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool isenabled = true;

		public bool enabled
		{
			get { return isenabled; }
			set
			{
				if (isenabled == value) return;
				isenabled = value;
				if (this is MonoBehaviour mb && gameObject != null && gameObject.awoken && gameObject.activeInHierarchy)
				{
					Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Engine.Invoke(this, methodName);
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutines(this, c => c.routine == routine);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, c => c.methodname == methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, c => true);
		}
	}
}
