// Stand-in for Unity's object model (UnityEngine is not in this project): Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform. The player loop that drives them is in UnityPlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		internal bool destroyed;
		string objName;
		public virtual string name { get => objName; set => objName = value; }
		/// <summary>
		/// Gives the runtime's identity hash, which two live objects can share. Unity gives each
		/// object an instance id of its own.
		/// </summary>
		public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && !this;
		public override int GetHashCode() => GetInstanceID();
		/// <summary>
		/// The type is written without its namespace, as in "Player (GameObject)". Unity writes the
		/// full name, "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		/// <summary>
		/// Destroying a Transform here destroys its whole GameObject. Unity logs an error instead
		/// and destroys nothing.
		/// </summary>
		public static void Destroy(Object o) => PlayerLoop.Destroy(o, 0);
		public static void Destroy(Object o, float delay) => PlayerLoop.Destroy(o, delay);
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type t) { Object[] all = FindObjectsOfType(t); return all.Length > 0 ? all[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		public static Object[] FindObjectsOfType(Type t)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (t.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (t.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		// Part of a scene or prefab that the project does not hold: named lookups and GetComponent hand out
		// blank placeholders instead of null (shared/DESIGN.md, "Missing scene content").
		internal bool scene;
		internal bool asset;
		internal bool keepOnLoad;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] types) : this(name, false)
		{
			foreach (Type t in types) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!asset) PlayerLoop.roots.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => activeSelfValue && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeSelf; set => SetActive(value); }
		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			PlayerLoop.HierarchyActivation(this, was);
		}
		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			// An abstract Collider or Renderer is swapped for a BoxCollider or MeshRenderer. Unity
			// refuses to add a component of an abstract type.
			if (t.IsAbstract) t = PlayerLoop.ConcreteType(t);
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			if (scene) Serializer.Fill(c);
			PlayerLoop.Added(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			if (scene && typeof(Component).IsAssignableFrom(t)) return AddComponent(t);
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			Type t = PlayerLoop.FindType(type);
			return t != null && scene ? GetComponent(t) : null;
		}
		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in components) if (c is T x && !c.destroyed) l.Add(x);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : GetComponent<T>();
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			Collect(this, l, includeInactive);
			return l.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> l, bool inactive)
		{
			if (!inactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T x && !c.destroyed) l.Add(x);
			foreach (Transform t in go.transform) Collect(t.gameObject, l, inactive);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components) if (c is T x && !c.destroyed) return x;
			return default(T);
		}

		public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed) received |= PlayerLoop.Call(mb, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void BroadcastMessage(string method) => BroadcastMessage(method, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string method, object value) => BroadcastMessage(method, value, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string method, SendMessageOptions options) => BroadcastMessage(method, null, options);
		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform t in transform) t.gameObject.BroadcastMessage(method, value, options);
		}

		public static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			bool anchored = path.StartsWith("/"), any = false;
			foreach (GameObject go in PlayerLoop.AllObjects())
			{
				Transform t = go.transform;
				int i = parts.Length - 1;
				for (; i >= 0 && t != null && t.name == parts[i]; i--) t = t.parent;
				if (i >= 0 || (anchored && t != null)) continue;
				if (go.activeInHierarchy) return go;
				any = true;
			}
			// an object that no path leads to belongs to the scene that the project does not hold
			return any ? null : Placeholder(string.Join("/", parts), null);
		}
		internal static GameObject Placeholder(string path, Transform parent)
		{
			foreach (string part in path.Split('/'))
			{
				Transform t = parent != null ? parent.FindChild(part) : PlayerLoop.roots.Find(r => r.name == part && !r.destroyed)?.transform;
				if (t == null)
				{
					GameObject go = new GameObject(part) { scene = true };
					if (parent != null) go.transform.SetParent(parent, false);
					t = go.transform;
				}
				parent = t;
			}
			return parent.gameObject;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in PlayerLoop.AllObjects()) if (go.tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.tag == t;
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public Component GetComponent(string t) => gameObject.GetComponent(t);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public void SendMessage(string m) => gameObject.SendMessage(m);
		public void SendMessage(string m, object v) => gameObject.SendMessage(m, v);
		public void SendMessage(string m, SendMessageOptions o) => gameObject.SendMessage(m, o);
		public void SendMessage(string m, object v, SendMessageOptions o) => gameObject.SendMessage(m, v, o);
		public void BroadcastMessage(string m) => gameObject.BroadcastMessage(m);
		public void BroadcastMessage(string m, object v) => gameObject.BroadcastMessage(m, v);
		public void BroadcastMessage(string m, SendMessageOptions o) => gameObject.BroadcastMessage(m, o);
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public AudioSource audio => gameObject.audio;
		public Camera camera => gameObject.camera;
		public Animation animation => gameObject.animation;
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				PlayerLoop.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
		public Coroutine StartCoroutine(string method, object value)
		{
			MethodInfo m = PlayerLoop.Method(GetType(), method);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return PlayerLoop.StartCoroutine(this, (IEnumerator)m.Invoke(this, args));
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; }

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentValue; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentValue) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this); else PlayerLoop.roots.Remove(gameObject);
			parentValue = p;
			if (p != null) p.children.Add(this); else if (!gameObject.asset) PlayerLoop.roots.Add(gameObject);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			PlayerLoop.HierarchyActivation(gameObject, was);
		}
		static float Div(float a, float b) => b == 0 ? a : a / b;

		public Transform root => parentValue == null ? this : parentValue.root;
		public int childCount => children.Count;
		public int GetChildCount() => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public bool IsChildOf(Transform t) => this == t || (parentValue != null && parentValue.IsChildOf(t));

		// A path that no child stands at gives, on a scene object, a blank placeholder at that path.
		public Transform Find(string path)
		{
			Transform t = FindChild(path);
			if (t == null && gameObject.scene) t = GameObject.Placeholder(path, this).transform;
			return t;
		}
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 position
		{
			get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
			set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
			set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentValue == null ? v : parentValue.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * ((parentValue == null ? p : parentValue.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public void Translate(Vector3 v) => Translate(v, Space.Self);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(Vector3 v, Space space) => position += space == Space.Self ? rotation * v : v;
		public void Translate(float x, float y, float z, Space space) => Translate(new Vector3(x, y, z), space);
		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void Rotate(float x, float y, float z, Space space) => Rotate(new Vector3(x, y, z), space);
		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space space)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (space == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position);
	}

	// Unity's serializer: fills a scene script's fields that only the scene would have set.
	static class Serializer
	{
		static int depth;
		internal static void Fill(Component c)
		{
			if (depth > 2 || c.GetType().Assembly == typeof(Serializer).Assembly) return;
			depth++;
			try
			{
				for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Fields marked HideInInspector are left unfilled here. Unity still
						// serializes them and only hides them in the Inspector.
						if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly || f.IsDefined(typeof(HideInInspector), false)) continue;
						if (f.GetValue(c) != null) continue;
						Type ft = f.FieldType;
						if (ft == typeof(string)) f.SetValue(c, "");
						else if (ft.IsArray) { if (ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); }
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
						else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
						{
							GameObject go = GameObject.Placeholder(f.Name, c.transform);
							f.SetValue(c, ft == typeof(GameObject) ? go : ft == typeof(Transform) ? go.transform : go.GetComponent(ft));
						}
						else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract) f.SetValue(c, Resources.Blank(ft, f.Name));
					}
			}
			finally { depth--; }
		}
	}

	// Instantiate: clones a hierarchy with its components' fields; references inside the clone point into it.
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// An Object that is neither a GameObject nor a Component comes back as a blank object
			// of the same type and name, with none of the original's data. Unity's Instantiate
			// copies that object's data.
			if (src == null) return original is Object o ? Resources.Blank(o.GetType(), o.name) : null;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			PlayerLoop.HierarchyActivation(copy, false);
			return original is Component ? map[original] : copy;
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false) { scene = src.scene, tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelfValue };
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				if (n is MonoBehaviour mb) PlayerLoop.behaviours.Add(mb);
				map[c] = n;
			}
			foreach (Transform t in src.transform) CopyTree(t.gameObject, go.transform, map);
			return go;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Copies every field that is not readonly, including private and non-serialized ones.
			// A List, or an array whose elements are not Objects, is handed over as the same
			// instance, so the clone shares it with the original. Unity copies only serialized
			// fields and gives the clone its own collections.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object m)) v = m;
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) b.SetValue(me, i);
						v = b;
					}
					f.SetValue(to, v);
				}
			if (from is Behaviour b1) ((Behaviour)to).enabledValue = b1.enabledValue;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	/// <summary>
	/// The type argument is ignored, so AddComponent adds no required component. Unity adds the
	/// required component along with the script.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
