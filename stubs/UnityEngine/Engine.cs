// Stand-in for the Unity player loop, driven by a host program instead of the engine: it keeps the
// live objects, builds scenes through the host's SceneBuilder, runs Awake, Start, Update and
// coroutines frame by frame on a simulated clock, and turns a host's taps, drags and pauses into
// the messages the engine and its UI library would send.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Simulated seconds per frame.</summary>
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyqueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<GameObject> building;
		static int frame;

		internal static float levelloadtime;
		internal static string pendingload;

		/// <summary>Gives what builds the named scene's objects, or null when the host has no such scene.</summary>
		public static Func<string, Action> SceneBuilder;

		/// <summary>Where printed lines go; the console by default.</summary>
		public static Action<string> Output = Console.WriteLine;

		/// <summary>Where the developer log goes; the error stream by default.</summary>
		public static Action<string> LogOutput = Console.Error.WriteLine;

		/// <summary>Every line printed since the last Reset.</summary>
		public static readonly List<string> Printed = new List<string>();

		/// <summary>Every error and exception logged since the last Reset.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static void Print(string line) { Printed.Add(line); Output(line); }

		public static void Log(string line) { LogOutput(line); }

		public static void Error(string line) { Errors.Add(line); LogOutput("ERROR " + line); }

		/// <summary>Ends every object, persistent ones too, and restarts the clock: a new run of the game.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			destroyqueue.Clear();
			Time.time = 0;
			levelloadtime = 0;
			frame = 0;
			pendingload = null;
			Printed.Clear();
			Errors.Clear();
			PlayerPrefs.Load();
		}

		internal static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		/// <summary>The live objects with the given name.</summary>
		public static IEnumerable<GameObject> Find(string name) { return AllObjects().Where(g => g.name == name); }

		/// <summary>The live objects that a tap can reach now.</summary>
		public static IEnumerable<GameObject> Tappable()
		{
			return AllObjects().Where(g => g.activeInHierarchy && HasCollider(g) && TapTarget(Point(g), g) == g);
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building != null) building.Add(go);
			else go.awoken = true;
		}

		//==============================
		// Scenes
		//==============================

		/// <summary>Unloads every object not kept with DontDestroyOnLoad, builds the named scene and wakes it. An unknown scene is not loaded.</summary>
		public static void LoadScene(string name)
		{
			pendingload = null;
			Action build = SceneBuilder != null ? SceneBuilder(name) : null;
			if (build == null)
			{
				Error("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in objects.ToList())
			{
				if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
			}
			objects.RemoveAll(g => g.destroyed);
			Application.loadedLevelName = name;
			levelloadtime = Time.time;
			building = new List<GameObject>();
			try { build(); }
			finally
			{
				List<GameObject> built = building;
				building = null;
				foreach (GameObject go in built) if (go.transform.parent == null && go.activeself) Activated(go);
			}
		}

		//==============================
		// Frames
		//==============================

		/// <summary>Runs one frame: Start where due, Update, coroutines, destruction, then a requested scene load.</summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;

			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					if (Call(mb, "Start", null) is IEnumerator routine) StartCoroutine(mb, routine, null);
				}
			}
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update", null);
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Object o in destroyqueue.ToList()) DestroyNow(o);
			destroyqueue.Clear();
			objects.RemoveAll(g => g.destroyed);
			if (pendingload != null) LoadScene(pendingload);
		}

		/// <summary>Runs frames for the given simulated seconds.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += FrameTime) Frame();
		}

		/// <summary>True while a coroutine waits for seconds or for a web request, or a scene load is due.</summary>
		public static bool HasTimedWork
		{
			get
			{
				return pendingload != null || coroutines.Any(c => !c.done && (c.waiting is WaitForSeconds || (c.waiting is WWW w && !w.isDone)));
			}
		}

		/// <summary>Gives a request in flight a moment of real time, as the network runs beside the clock.</summary>
		public static void WaitForNetwork(int milliseconds)
		{
			foreach (Coroutine c in coroutines.ToList()) if (c.waiting is WWW w && !w.isDone) w.WaitRealTime(milliseconds);
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			return objects.Where(g => !g.destroyed).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		//==============================
		// Lifecycle
		//==============================

		/// <summary>The object has become active in the hierarchy: wake what never woke, enable the rest.</summary>
		internal static void Activated(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			bool first = !go.awoken;
			go.awoken = true;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (first || !mb.awoken) Awaken(mb);
				else if (mb.enabled) Call(mb, "OnEnable", null);
			}
			foreach (Transform child in go.transform) if (child.gameObject.activeself) Activated(child.gameObject);
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", null);
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable", null);
		}

		/// <summary>The object has become inactive: its coroutines die and its scripts are disabled.</summary>
		internal static void Deactivated(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				StopCoroutines(mb, c => true);
				if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
			}
			foreach (Transform child in go.transform) if (child.gameObject.activeself) Deactivated(child.gameObject);
		}

		internal static void DestroyLater(Object o)
		{
			if (!destroyqueue.Any(x => ReferenceEquals(x, o))) destroyqueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyNow(c);
				go.transform.SetParentRaw(null);
				go.destroyed = true;
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, x => true);
					if (mb.awoken) Call(mb, "OnDestroy", null);
				}
				c.destroyed = true;
				if (!(c is Transform)) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
			}
		}

		//==============================
		// Messages
		//==============================

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			}
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a script's message method, if it has one; an exception is logged, as the engine does.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException.ToString());
				return null;
			}
		}

		internal static object Invoke(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name);
			return m?.Invoke(mb, null);
		}

		//==============================
		// Coroutines
		//==============================

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodname)
		{
			if (routine == null || !owner.gameObject.activeInHierarchy)
			{
				Error("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodname = methodname };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Stopped coroutines never finish, so whatever waits on them waits on.</summary>
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && !c.done && match(c)).ToList())
			{
				coroutines.Remove(c);
			}
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waiting)
			{
				case WaitForSeconds _: return Time.time >= c.until - 0.0001f;
				case Coroutine child: return child.done;
				case WWW www: return www.isDone;
				default: return c.stepframe < frame;
			}
		}

		static void Step(Coroutine c)
		{
			c.stepframe = frame;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Error(e.ToString());
				c.done = true;
				return;
			}
			c.waiting = c.routine.Current;
			if (c.waiting is WaitForSeconds w) c.until = Time.time + w.seconds;
		}

		//==============================
		// Touch
		//==============================

		static bool HasCollider(GameObject go) { return go.GetComponents<Collider2D>().Any(c => c.enabled); }

		static Vector3 Point(GameObject go)
		{
			Collider2D coll = go.GetComponents<Collider2D>().FirstOrDefault();
			return coll != null ? coll.bounds.center : go.transform.position;
		}

		/// <summary>The front-most (lowest z) enabled collider's object under the point; on a tie, the aimed-at one.</summary>
		static GameObject TapTarget(Vector3 point, GameObject aimed, GameObject except = null)
		{
			GameObject best = null;
			float bestz = float.MaxValue;
			foreach (GameObject go in objects)
			{
				if (go.destroyed || ReferenceEquals(go, except) || !go.activeInHierarchy) continue;
				foreach (Collider2D coll in go.GetComponents<Collider2D>())
				{
					if (!coll.enabled) continue;
					Bounds b = coll.bounds;
					if (!b.Contains(new Vector3(point.x, point.y, b.center.z))) continue;
					float z = go.transform.position.z;
					if (z < bestz || (z == bestz && ReferenceEquals(go, aimed)))
					{
						best = go;
						bestz = z;
					}
				}
			}
			return best;
		}

		/// <summary>Touches the object: the front-most collider under it gets OnPress and OnClick. Returns who got it.</summary>
		public static GameObject Tap(GameObject aimed)
		{
			Vector3 point = Point(aimed);
			Input.mousePosition = point;
			GameObject hit = TapTarget(point, aimed);
			if (hit == null) return null;
			hit.SendMessage("OnPress", true);
			hit.SendMessage("OnPress", false);
			if (!hit.destroyed && hit.activeInHierarchy) hit.SendMessage("OnClick");
			return hit;
		}

		/// <summary>Presses on one object, moves onto another over a few frames and lets go there.</summary>
		public static GameObject Drag(GameObject from, GameObject to)
		{
			Vector3 start = Point(from);
			Vector3 end = Point(to);
			Input.mousePosition = start;
			GameObject hit = TapTarget(start, from);
			if (hit == null) return null;
			hit.SendMessage("OnPress", true);
			Frame();
			hit.SendMessage("OnDragStart");
			const int steps = 5;
			for (int i = 1; i <= steps; i++)
			{
				Vector3 last = Input.mousePosition;
				Input.mousePosition = Vector3.Lerp(start, end, (float)i / steps);
				hit.SendMessage("OnDrag", (Vector2)(Input.mousePosition - last));
				Frame();
			}
			GameObject drop = TapTarget(end, to, hit);
			hit.SendMessage("OnDragEnd");
			if (drop != null) drop.SendMessage("OnDrop", hit);
			hit.SendMessage("OnPress", false);
			return hit;
		}

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.awoken && mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationPause", paused);
			}
		}
	}
}
