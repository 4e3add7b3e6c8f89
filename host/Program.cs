// The host: Unity's part and no more. It registers the scene table (Scenes.cs), loads the first scene,
// runs frames and reads commands from standard input, one a line:
//   click PATH | press PATH | release PATH | type PATH TEXT | slide PATH VALUE | key NAME | touch X Y |
//   drag X Y DX DY | wait SECONDS | show | quit
// A PATH that several active objects share takes the number that `show` gives it: "PATH #2".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
	static void Main()
	{
		Scenes.Register();
		PlayerLoop.LoadNow(PlayerLoop.Scenes[0].name);
		PlayerLoop.Run(0.5f);
		for (string line; (line = Console.ReadLine()) != null && Command(line);) { }
	}

	// Runs one command line; false once the program ends (quit, or the game called Application.Quit).
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1].Trim() : "";
		try
		{
			switch (w[0])
			{
				case "click": Raise(arg, go => go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver)); break;
				case "press": Raise(arg, go => Pointer<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData()))); break;
				case "release": Raise(arg, go => Pointer<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData()))); break;
				case "type":
					string[] words = arg.Split(' ');
					int k = words.Length;
					while (k > 1 && Lookup(string.Join(" ", words.Take(k))) == null) k--;
					string text = string.Join(" ", words.Skip(k));
					Raise(string.Join(" ", words.Take(k)), go => go.GetComponent<UIInput>().Submit(text));
					break;
				case "slide":
					float value = Num(arg.Substring(arg.LastIndexOf(' ') + 1));
					Raise(arg.Substring(0, arg.LastIndexOf(' ')), go => go.GetComponent<UIScrollBar>().scrollValue = value);
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					PlayerLoop.Run(0.1f);
					break;
				case "touch":
					string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					Input.TouchAt(Num(xy[0]), Num(xy[1]));
					PlayerLoop.Run(0.1f);
					break;
				case "drag":
					string[] d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					Input.Drag(Num(d[0]), Num(d[1]), Num(d[2]), Num(d[3]), 5);
					PlayerLoop.Run(0.3f);
					break;
				case "wait": PlayerLoop.Run(Num(arg)); break;
				case "show": Show(); break;
				case "quit": return false;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("bad command: " + line);
		}
		return !PlayerLoop.quit;
	}

	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// The user's event on an object, raised in the next frame's input; then the frames run on.
	static void Raise(string path, Action<GameObject> e)
	{
		GameObject go = Lookup(path);
		if (go == null) { Console.WriteLine("no active object at " + path); return; }
		Input.Raise(() => e(go));
		PlayerLoop.Run(0.1f);
	}

	// As Unity's event system: the pointer event goes to the nearest object, from this one up, that handles it.
	static void Pointer<T>(GameObject go, Action<T> e)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] handlers = t.GetComponents<T>();
			foreach (T h in handlers) e(h);
			if (handlers.Length > 0) return;
		}
	}

	static IEnumerable<Transform> Active() => UnityEngine.Object.FindObjectsOfType<Transform>();

	static string PathOf(Transform t)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
		return path;
	}

	// The active object at a '/'-separated path from a root ("PATH #N": the Nth that shares it), or null.
	static GameObject Lookup(string path)
	{
		int n = 1, hash = path.LastIndexOf(" #");
		if (hash > 0 && int.TryParse(path.Substring(hash + 2), out n)) path = path.Substring(0, hash);
		return Active().Where(t => PathOf(t) == path).ElementAtOrDefault(n - 1)?.gameObject;
	}

	// The screen: each active object that shows text or a sprite, holds a script of the project, answers
	// a click or can be touched (with the screen point where a touch hits it), one a line with its path.
	static void Show()
	{
		Console.WriteLine("== scene " + Application.loadedLevelName + ", " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s");
		Transform[] all = Active().ToArray();
		Dictionary<string, int> shared = all.GroupBy(PathOf).Where(g => g.Count() > 1).ToDictionary(g => g.Key, g => 0);
		Camera[] cams = UnityEngine.Object.FindObjectsOfType<Camera>().OrderBy(c => c != Camera.main).ToArray();
		foreach (Transform t in all)
		{
			GameObject go = t.gameObject;
			string scripts = string.Join(" ", go.GetComponents<MonoBehaviour>().Where(m => m.GetType().Assembly == typeof(Mainmenu).Assembly).Select(m => m.GetType().Name));
			UILabel label = go.GetComponents<UILabel>().FirstOrDefault(l => l.enabled);
			UISprite sprite = go.GetComponents<UISprite>().FirstOrDefault(s => s.enabled);
			string text = label != null ? label.text : go.GetComponents<TextMesh>().FirstOrDefault()?.text ?? go.GetComponents<UnityEngine.UI.Text>().FirstOrDefault()?.text;
			bool click = go.GetComponents<UIEventListener>().Any(l => l.onClick != null) || go.GetComponents<UnityEngine.UI.Button>().Length > 0
				|| go.GetComponents<UIButtonMessage>().Length > 0;
			Vector3 at = default;
			bool touch = go.GetComponents<Collider>().Any(c => cams.Any(cam =>
			{
				at = cam.WorldToScreenPoint(c.Center);
				return c.Live && cam.enabled && at.x >= 0 && at.x <= Screen.width && at.y >= 0 && at.y <= Screen.height
					&& Physics.RaycastAll(cam.ScreenPointToRay(at), cam.farClipPlane, ~0).Any(h => h.collider == c);
			}));
			if (scripts == "" && string.IsNullOrEmpty(text) && string.IsNullOrEmpty(sprite?.spriteName) && !click && !touch) continue;
			string path = PathOf(t);
			if (shared.ContainsKey(path)) path += " #" + ++shared[path];
			Console.WriteLine(path + (scripts != "" ? "  [" + scripts + "]" : "") + (string.IsNullOrEmpty(text) ? "" : "  \"" + text.Replace("\n", "\\n") + "\"")
				+ (string.IsNullOrEmpty(sprite?.spriteName) ? "" : "  sprite:" + sprite.spriteName) + (click ? "  (click)" : "")
				+ (touch ? FormattableString.Invariant($"  (touch {at.x:0} {at.y:0})") : ""));
		}
	}
}
