// Stand-in for the Unity engine: the frame loop (our own API, not Unity's) running lifecycle calls, invokes, coroutines, destroys and scene loads on simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a simulated Unity frame loop in which Step advances Time by the fixed FrameTime scaled
	/// by Time.timeScale, then calls Start, FixedUpdate with Physics.Step (run from a time
	/// backlog), Update, due invokes and coroutines, LateUpdate, OnGUI, end-of-frame coroutines,
	/// due destroys and any requested scene load, in that order. Lifecycle calls and SendMessage
	/// find methods by name through a per-type reflection cache, and Pick chooses the overload from
	/// the argument. Sync keeps each script's Awake, OnEnable and OnDisable in line with its
	/// object's active state, and Load holds back Awake until the scene builder returns. Each
	/// coroutine records what it yielded, and RunCoroutines resumes it in the phase where that wait
	/// is met. Frames here always last FrameTime, whereas Unity's frame times follow real elapsed
	/// time.
	/// </summary>
	public static class Engine
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public MethodInfo method;
			public double due;
			public bool cancelled;
		}

		// Simulated seconds per frame.
		public static float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> methodCache = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();
		static int pendingLoad = -1, building;
		static AsyncOperation pendingOp;
		static double fixedBacklog;
		const double Epsilon = 1e-4;  // float time steps: 50 x 0.02 counts as 1 second

		public static void RegisterScene(string name, Action build)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i >= 0) scenes[i] = new KeyValuePair<string, Action>(name, build);
			else scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		// An asset outside the scene: no lifecycle calls, not found by lookups, kept by loads.
		public static GameObject NewPrefab(string name)
		{
			var go = new GameObject(name);
			go.isAsset = true;
			return go;
		}

		// Destroys every scene object (DontDestroyOnLoad ones too) and clears the loop's state;
		// registered scenes, prefabs, Resources and PlayerPrefs stay.
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects()) if (go.transform.parent == null) DestroyNow(go);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLoad = -1;
			pendingOp = null;
			fixedBacklog = 0;
			Time.Reset();
			GUI.Reset();
			Input.Clear();
			Application.loadedLevelName = "";
		}

		public static void Run(float seconds)
		{
			for (double t = 0; t < seconds - Epsilon; t += FrameTime) Step();
		}

		// One frame: Start, fixed steps (FixedUpdate, physics), Update, invokes and coroutines, LateUpdate,
		// OnGUI, end-of-frame coroutines, due destroys, then a pending scene load.
		public static void Step()
		{
			float dt = FrameTime * Time.timeScale;
			Time.Advance(dt, FrameTime);
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb) && !mb.started) StartBehaviour(mb);
			fixedBacklog += dt;
			while (Time.fixedDeltaTime > 0 && fixedBacklog >= Time.fixedDeltaTime - 1e-6)
			{
				fixedBacklog -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				RunCoroutines(1);
				Time.deltaTime = dt;
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Runs(mb) && !mb.started) StartBehaviour(mb);
				if (Runs(mb)) Call(mb, "Update");
			}
			NavMeshAgent.Move(dt);
			RunInvokes();
			RunCoroutines(0);
			Each("LateUpdate");
			// Called once per frame here, whereas Unity calls OnGUI at least twice per frame (a
			// layout event and a repaint event) and again for each input event.
			Each("OnGUI");
			RunCoroutines(2);
			RunDestroys();
			if (pendingLoad >= 0) Load();
			behaviours.RemoveAll(b => b.destroyed);
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb)) Call(mb, "OnApplicationPause", paused);
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb)) Call(mb, "OnApplicationQuit");
		}

		// ---- objects and lifecycle ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static List<GameObject> SceneObjects() { return objects.FindAll(go => !go.isAsset && !go.destroyed); }

		static bool Live(GameObject go) { return !go.destroyed && !go.isAsset && go.activeInHierarchy; }

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabledFlag && mb.awoken && Live(mb.gameObject); }

		// A GUI call made meanwhile is marked with the object whose script made it.
		static void Each(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && mb.started)
				{
					GUI.drawer = mb.gameObject;
					Call(mb, message);
				}
			GUI.drawer = null;
		}

		static void StartBehaviour(MonoBehaviour mb)
		{
			mb.started = true;
			Call(mb, "Start");
		}

		// Brings the behaviours of an object and its children in line with their active state:
		// Awake and OnEnable when live (Awake waits while a scene builder runs), OnDisable when not.
		internal static void Sync(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Sync((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
		}

		internal static void Sync(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (Live(mb.gameObject))
			{
				if (!mb.awoken)
				{
					if (building > 0) return;
					mb.awoken = true;
					Call(mb, "Awake");
				}
				if (mb.enabledFlag && !mb.onEnabled && !mb.destroyed && Live(mb.gameObject))
				{
					mb.onEnabled = true;
					Call(mb, "OnEnable");
				}
				else if (!mb.enabledFlag && mb.onEnabled)
				{
					mb.onEnabled = false;
					Call(mb, "OnDisable");
				}
			}
			else
			{
				if (mb.onEnabled)
				{
					mb.onEnabled = false;
					Call(mb, "OnDisable");
				}
				StopCoroutines(mb, c => true);
			}
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (d.Value <= Time.now + Epsilon)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject) DestroyObject((GameObject)obj);
			else if (obj is Transform) Debug.LogError("Destroying the transform component of " + obj.name + " is not allowed.");
			else if (obj is Component) DestroyComponent((Component)obj);
			else obj.destroyed = true;
		}

		static void DestroyObject(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.transform.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.onEnabled)
				{
					mb.onEnabled = false;
					Call(mb, "OnDisable");
				}
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb, co => true);
				CancelInvoke(mb, null);
			}
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		// ---- scenes ----

		internal static AsyncOperation RequestLoad(string name, int index)
		{
			if (name != null) index = scenes.FindIndex(s => s.Key == name);
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level '" + name + "' (" + index + ") couldn't be loaded because it has not been added to the build settings.");
				return new AsyncOperation();
			}
			pendingLoad = index;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}

		// Drops every scene object not kept by DontDestroyOnLoad, then runs the scene's builder;
		// Awake/OnEnable of the objects it made run once it is done, as for a loaded scene.
		static void Load()
		{
			int index = pendingLoad;
			AsyncOperation op = pendingOp;
			pendingLoad = -1;
			foreach (GameObject go in SceneObjects()) if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevelName = scenes[index].Key;
			building++;
			try { scenes[index].Value(); }
			finally { building--; }
			foreach (GameObject go in SceneObjects()) foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Sync((MonoBehaviour)c);
			op.isDone = true;
		}

		// ---- calls by name ----

		// Instance methods of that name declared on the script's own classes, most derived first.
		internal static List<MethodInfo> Methods(Type type, string name)
		{
			Dictionary<string, List<MethodInfo>> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, List<MethodInfo>>();
			List<MethodInfo> found;
			if (byName.TryGetValue(name, out found)) return found;
			found = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) found.Add(m);
			return byName[name] = found;
		}

		// Without a value the parameterless overload; with one, the overload taking it, else the parameterless one.
		internal static MethodInfo Pick(List<MethodInfo> methods, object value)
		{
			MethodInfo none = methods.Find(m => m.GetParameters().Length == 0);
			if (value == null) return none ?? methods.Find(m => !m.GetParameters()[0].ParameterType.IsValueType);
			return methods.Find(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) ?? none;
		}

		// A lifecycle message; IEnumerator Start runs as a coroutine.
		static void Call(MonoBehaviour mb, string message, object value = null)
		{
			MethodInfo m = Pick(Methods(mb.GetType(), message), value);
			if (m == null) return;
			var routine = Call(mb, m, value) as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine, message);
		}

		// Calls the method; an exception is logged as one error line and the loop goes on.
		internal static object Call(MonoBehaviour mb, MethodInfo m, object value)
		{
			try
			{
				// Unity logs a thrown exception with its stack trace; here only its type, message
				// and the method's class and name are written, on one line.
				return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
			catch (Exception e)
			{
				LogException(e, m.DeclaringType.Name + "." + m.Name);
				return null;
			}
		}

		static void LogException(Exception e, string where)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
		}

		internal static void Message(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (!Send(go, name, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static bool Send(GameObject go, string name, object value)
		{
			if (!Live(go)) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				MethodInfo m = Pick(Methods(mb.GetType(), name), value);
				if (m == null) continue;
				received = true;
				var routine = Call(mb, m, value) as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, name);
			}
			return received;
		}

		// ---- invokes ----

		internal static void Invoke(MonoBehaviour mb, string name, float delay)
		{
			MethodInfo m = Methods(mb.GetType(), name).Find(x => x.GetParameters().Length == 0);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { owner = mb, name = name, method = m, due = Time.now + delay });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (Invocation i in invokes) if (i.owner == mb && (name == null || i.name == name)) i.cancelled = true;
			invokes.RemoveAll(i => i.cancelled);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.cancelled || i.due > Time.now + Epsilon) continue;
				i.cancelled = true;
				if (!i.owner.destroyed) Call(i.owner, i.method, null);
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (!Live(mb.gameObject))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, routine = routine, methodName = name };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine up to its next yield and notes what it waits on.
		static void Advance(Coroutine co)
		{
			co.stepFrame = Time.frameCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				LogException(e, co.owner.GetType().Name + "." + (co.methodName ?? RoutineName(co.routine)));
				more = false;
			}
			if (!more || co.done)
			{
				Stop(co);
				return;
			}
			object wait = co.routine.Current;
			if (wait is IEnumerator)
			{
				Coroutine child = StartCoroutine(co.owner, (IEnumerator)wait, null);
				if (child != null) child.parent = co;
				wait = child;
			}
			co.wait = wait;
			if (wait is WaitForSeconds) co.resumeAt = Time.now + ((WaitForSeconds)wait).seconds;
		}

		static string RoutineName(IEnumerator routine)
		{
			string n = routine.GetType().Name;  // compiler names iterators "<Method>d__N"
			int end = n.IndexOf('>');
			return n.StartsWith("<") && end > 0 ? n.Substring(1, end - 1) : n;
		}

		static void Stop(Coroutine co)
		{
			co.done = true;
			var child = co.wait as Coroutine;
			if (child != null && child.parent == co && !child.done) Stop(child);
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in coroutines.ToArray()) if (co.owner == mb && !co.done && match(co)) Stop(co);
		}

		// phase 0: after Update (null, WaitForSeconds, nested, WWW, AsyncOperation); 1: after a fixed step; 2: end of frame.
		static void RunCoroutines(int phase)
		{
			foreach (Coroutine co in coroutines.ToArray()) if (!co.done && Ready(co, phase)) Advance(co);
			coroutines.RemoveAll(co => co.done);
		}

		static bool Ready(Coroutine co, int phase)
		{
			object wait = co.wait;
			if (wait is WaitForFixedUpdate) return phase == 1;
			if (wait is WaitForEndOfFrame) return phase == 2;
			if (phase != 0 || co.stepFrame >= Time.frameCount) return false;
			if (wait is WaitForSeconds) return co.resumeAt <= Time.now + Epsilon;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is WWW) return ((WWW)wait).Wait();
			return true;
		}
	}
}
