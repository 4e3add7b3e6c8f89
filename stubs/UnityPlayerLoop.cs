// Stand-in for Unity's player loop (UnityEngine is not in this project): life cycle, coroutines,
// Destroy, scenes, Time and Debug. The host (host/) registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, endOfFrame;
		internal int resumeFrame;
		internal float waitUntil;
		internal Func<bool> waitFor;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Jumps from 0 to 1 once the load is done, with none of the in-between values Unity
		/// reports while a scene loads.
		/// </summary>
		public float progress => isDone ? 1 : 0;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		// Logs go to standard error, so the host's screen on standard output stays readable.
		public static int exceptionCount;
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception e)
		{
			exceptionCount++;
			Console.Error.WriteLine("Exception: " + e);
		}
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class PlayerLoop
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedTime;
		// Set by Application.Quit: no more frames run and the host ends.
		public static bool quit;

		// Scene table: each scene's name, in build order, and what builds it.
		public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
		public static string loadedLevelName { get; private set; } = "";
		static (string name, AsyncOperation op)? pendingLoad;

		internal static IEnumerable<GameObject> AllObjects()
		{
			foreach (GameObject r in roots.ToArray()) foreach (GameObject go in Tree(r)) yield return go;
		}
		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform) foreach (GameObject c in Tree(t.gameObject)) yield return c;
		}

		internal static Type FindType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
		internal static Type ConcreteType(Type t) =>
			t == typeof(Collider) ? typeof(BoxCollider) : t == typeof(Renderer) ? typeof(MeshRenderer) : t;

		internal static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}

		// Calls a message on a script; true if the script has it. An exception is logged and the frame goes on.
		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object r = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
				if (r is IEnumerator e && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				behaviours.Add(mb);
				if (building != null) building.Add(mb);
				else if (mb.gameObject.activeInHierarchy) Activate(mb);
			}
		}

		// While a scene is built its scripts wait, so that every Awake sees the whole scene.
		static List<MonoBehaviour> building;
		// A scene object at a path (made where missing) holding the given scripts; the host's scene table calls it.
		public static GameObject Place(string path, params Type[] scripts)
		{
			GameObject go = GameObject.Find(path) ?? GameObject.Placeholder(path.TrimStart('/'), null);
			foreach (Type t in scripts) go.AddComponent(t);
			return go;
		}
		static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabledValue && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.enableCalled = true; Call(mb, "OnEnable"); }
		}
		static void Deactivate(MonoBehaviour mb)
		{
			if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.gameObject.activeInHierarchy && mb.awoken)
			{
				if (mb.enabledValue) Activate(mb); else Deactivate(mb);
			}
		}
		internal static void HierarchyActivation(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			foreach (GameObject g in Tree(go).ToArray())
			{
				if (g != go && !g.activeSelfValue) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || c.destroyed) continue;
					if (now) Activate(mb);
					else
					{
						Deactivate(mb);
						foreach (Coroutine co in mb.coroutines) co.done = true;
					}
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			owner.coroutines.Add(co);
			coroutines.Add(co);
			Step(co);
			return co;
		}
		static void Step(Coroutine co)
		{
			co.endOfFrame = false;
			co.waitFor = null;
			while (!co.done)
			{
				// A coroutine started while its owner's object is inactive ends here at once, with
				// no message. Unity logs an error and does not start it.
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; break; }
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; break; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				// WaitForFixedUpdate, like any yielded value not named here, falls to the last
				// branch and resumes in the next frame's pass after Update. Unity resumes a
				// WaitForFixedUpdate right after the next FixedUpdate.
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame) co.endOfFrame = true;
				else if (y is Coroutine other) co.waitFor = () => other.done;
				else if (y is AsyncOperation op) co.waitFor = () => op.isDone;
				else if (y is WWW www) co.waitFor = () => www.isDone;
				else co.waitUntil = Time.time;
				co.resumeFrame = Time.frameCount + 1;
				break;
			}
			if (co.done) co.owner.coroutines.Remove(co);
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) { coroutines.Remove(co); continue; }
				if (co.endOfFrame != endOfFrame) continue;
				if (!endOfFrame && (Time.frameCount < co.resumeFrame || (co.waitFor != null ? !co.waitFor() : co.waitUntil > Time.time))) continue;
				Step(co);
			}
		}

		internal static void Destroy(Object o, float delay) { if (o) destroyQueue.Add((o, Time.time + delay)); }
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				go.destroyed = go.transform.destroyed = true;
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.gameObject.activeInHierarchy) Deactivate(mb);
					if (mb.awoken) Call(mb, "OnDestroy");
					mb.StopAllCoroutines();
					behaviours.Remove(mb);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				Physics.Removed(c);
			}
			else o.destroyed = true;
		}

		// Back to no scene; what is kept on load stays, as the statics that hold it do.
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) if (!go.keepOnLoad) DestroyNow(go);
			coroutines.Clear(); destroyQueue.Clear();
			Time.timeScale = 1;
			loadedLevelName = "";
			pendingLoad = null;
			quit = false;
		}

		// Scenes: the objects that are not kept on load go, and the named scene is built from the table.
		internal static AsyncOperation LoadLevel(string name)
		{
			if (Scenes.All(s => s.name != name)) { Debug.LogError("Scene '" + name + "' is not in the scene table"); return new AsyncOperation { isDone = true }; }
			AsyncOperation op = new AsyncOperation();
			pendingLoad = (name, op);
			return op;
		}
		internal static string SceneName(int index) => Scenes[index].name;
		public static int loadedLevel => Scenes.FindIndex(s => s.name == loadedLevelName);
		internal static bool isLoading => pendingLoad != null;
		public static void LoadNow(string name)
		{
			foreach (GameObject go in roots.ToArray()) if (!go.keepOnLoad) DestroyNow(go);
			loadedLevelName = name;
			building = new List<MonoBehaviour>();
			try { Scenes.First(s => s.name == name).build(); }
			finally
			{
				List<MonoBehaviour> placed = building;
				building = null;
				foreach (MonoBehaviour mb in placed) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Activate(mb);
			}
			foreach (GameObject go in roots.ToArray()) foreach (Component c in go.GetComponentsInChildren<Component>(true)) if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnLevelWasLoaded", loadedLevel);
		}

		// One frame of dt seconds, in Unity's order.
		public static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Live()) if (!mb.started) { mb.started = true; Call(mb, "Start"); }
			// Every fixed step the frame's time covers is run, however long the frame was. Unity
			// caps the time one frame can add by Time.maximumDeltaTime.
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
			{
				float d = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = d;
			}
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "Update");
			RunCoroutines(false);
			foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "LateUpdate");
			RunCoroutines(true);
			foreach (var d in destroyQueue.ToArray()) if (d.time <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			PlayerPrefs.Flush();
			if (pendingLoad is (string name, AsyncOperation op))
			{
				pendingLoad = null;
				LoadNow(name);
				op.isDone = true;
			}
		}
		static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(mb => !mb.destroyed && mb.enabledValue && mb.gameObject.activeInHierarchy);

		// Runs frames of 1/30 s for the given time.
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds && !quit; t += 1 / 30f) Frame(1 / 30f);
		}
	}
}
