// Stand-in for Unity's Application, Input, Screen, Resources, PlayerPrefs and WWW (UnityEngine is not in this project).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// Only the three desktop player values ever come back here, never an editor, Android or
		/// iPhone value, whereas Unity reports the platform it actually runs on.
		/// </summary>
		public static RuntimePlatform platform =>
			OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		// The program ends after this frame (PlayerLoop.quit), with what was saved.
		public static void Quit() { PlayerPrefs.Save(); PlayerLoop.quit = true; }
		public static void LoadLevel(string name) => PlayerLoop.LoadLevel(name);
		public static void LoadLevel(int index) => PlayerLoop.LoadLevel(PlayerLoop.SceneName(index));
		public static AsyncOperation LoadLevelAsync(string name) => PlayerLoop.LoadLevel(name);
		public static AsyncOperation LoadLevelAsync(int index) => PlayerLoop.LoadLevel(PlayerLoop.SceneName(index));
		public static int loadedLevel => PlayerLoop.loadedLevel;
		public static string loadedLevelName => PlayerLoop.loadedLevelName;
		public static bool isLoadingLevel => PlayerLoop.isLoading;
	}

	public enum KeyCode { None, Backspace = 8, Return = 13, Escape = 27, Space = 32, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	// Input as the host sets it: a key or a touch is pressed in one frame and released in the next.
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Queue<Action> pending = new Queue<Action>();
		static bool mouseDown, mouseHeld, mouseUp;
		public static Vector3 mousePosition { get; private set; }
		static Touch[] touches = new Touch[0];

		public static void PressKey(KeyCode key)
		{
			pending.Enqueue(() => { down.Add(key); held.Add(key); });
			pending.Enqueue(() => { held.Remove(key); up.Add(key); });
		}
		public static void TouchAt(float x, float y) => Drag(x, y, 0, 0, 0);
		// A touch that begins at x y, moves by dx dy over the given frames (the mouse held) and ends there.
		public static void Drag(float x, float y, float dx, float dy, int frames)
		{
			Vector2 p = new Vector2(x, y), step = new Vector2(dx, dy) / Math.Max(frames, 1);
			pending.Enqueue(() => { mousePosition = p; mouseDown = mouseHeld = true; touches = new[] { new Touch { position = p, phase = TouchPhase.Began } }; });
			for (int i = 1; i <= frames; i++)
			{
				Vector2 at = p + step * i;
				pending.Enqueue(() => { mousePosition = at; touches = new[] { new Touch { position = at, deltaPosition = step, phase = TouchPhase.Moved } }; });
			}
			Vector2 end = p + step * frames;
			pending.Enqueue(() => { mouseHeld = false; mouseUp = true; touches = new[] { new Touch { position = end, phase = TouchPhase.Ended } }; });
		}
		// An event that the host raises on an object (a click, a press) reaches it in the next frame's
		// input, after the Start of what was switched on, as in Unity.
		public static void Raise(Action e) => pending.Enqueue(e);
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear(); mouseDown = mouseUp = false;
			if (!mouseHeld) touches = new Touch[0];
			if (pending.Count > 0)
			{
				try { pending.Dequeue()(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		public static bool anyKeyDown => down.Count > 0 || mouseDown;
		/// <summary>
		/// Only button 0 can read as pressed here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int b) => b == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int b) => b == 0 && mouseDown;
		public static bool GetMouseButtonUp(int b) => b == 0 && mouseUp;
		/// <summary>
		/// Gives exactly -1, 0 or 1 from the arrow keys alone, with no smoothing and no other keys,
		/// whereas Unity's default axes ease toward the value and also read other keys.
		/// </summary>
		public static float GetAxis(string axis) =>
			axis == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0)
			: axis == "Vertical" ? (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0) : 0;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int i) => touches[i];
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 here, unlike Unity, which reports the actual screen or window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		/// <summary>
		/// Re-encodes the decoded text as UTF-8, so a file that is not UTF-8 text comes back with
		/// different bytes; Unity gives the file's raw bytes.
		/// </summary>
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
	}

	// Text assets are read from the Resources folder beside the program; art is a blank placeholder.
	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue((path, type), out Object o)) return o;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
				o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			else if (type == typeof(TextAsset)) o = null;
			else o = Blank(type == typeof(Object) ? typeof(GameObject) : type, Path.GetFileName(path));
			return loaded[(path, type)] = o;
		}
		internal static Object Blank(Type type, string name)
		{
			if (type == typeof(GameObject)) return new GameObject(name, true) { scene = true };
			if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, true) { scene = true }.GetComponent(type);
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}
		/// <summary>
		/// Reports itself done at once and frees nothing here, whereas Unity unloads assets over
		/// the following frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	// A real store kept in a file, so a second start sees what the first saved.
	public static class PlayerPrefs
	{
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "jelly", "playerprefs.json");
		static Dictionary<string, JsonElement> values;
		static bool dirty;

		static Dictionary<string, JsonElement> Values =>
			values ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
		static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); dirty = true; }
		public static void SetInt(string key, int v) => Set(key, v);
		public static void SetFloat(string key, float v) => Set(key, v);
		public static void SetString(string key, string v) => Set(key, v);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int def) => Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : def;
		public static float GetFloat(string key) => GetFloat(key, 0);
		public static float GetFloat(string key, float def) => Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : def;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string def) => Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : def;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void Save() { dirty = true; Flush(); }
		internal static void Flush()
		{
			if (!dirty) return;
			dirty = false;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
		// Reads the file again (a new start), dropping what this run did not save.
		public static void Reload() { values = null; dirty = false; }
	}

	// Real HTTP requests (only ever to this machine).
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
		public string url { get; }
		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form) : this(url, form?.data, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (postData == null) { request = client.GetAsync(url); return; }
			HttpRequestMessage m = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
			m.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
			if (headers != null) foreach (KeyValuePair<string, string> h in headers) m.Headers.TryAddWithoutValidation(h.Key, h.Value);
			request = client.SendAsync(m);
		}
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); if (isDone && error == null) t.LoadImage(request.Result.Content.ReadAsByteArrayAsync().Result); return t; } }
		public bool isDone => request.IsCompleted;
		public string error => !request.IsCompleted ? null : request.IsFaulted ? request.Exception.InnerException.Message
			: request.Result.IsSuccessStatusCode ? null : ((int)request.Result.StatusCode).ToString();
		public string text => isDone && error == null ? request.Result.Content.ReadAsStringAsync().Result : "";
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
		public void AddField(string name, int value) => AddField(name, value.ToString());
		public byte[] data => new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result;
	}

	// No device here: Android's Java bridge does nothing and returns defaults.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string method, params object[] args) { }
		public T Call<T>(string method, params object[] args) => default(T);
		public void CallStatic(string method, params object[] args) { }
		public T CallStatic<T>(string method, params object[] args) => default(T);
		public T GetStatic<T>(string field) => default(T);
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
