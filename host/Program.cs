// The host: Unity's part and no more. It registers the scene table (Scenes.cs), loads the first scene,
// runs frames and reads commands from standard input, one a line:
//   click PATH | key NAME | touch X Y | wait SECONDS | show | quit
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Scenes.Register();
		PlayerLoop.LoadNow(PlayerLoop.Scenes[0].name);
		PlayerLoop.Run(0.5f);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			string arg = w.Length > 1 ? w[1].Trim() : "";
			try
			{
				switch (w[0])
				{
					case "click":
						GameObject go = Lookup(arg);
						if (go == null) { Console.WriteLine("no active object at " + arg); break; }
						go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
						PlayerLoop.Run(0.1f);
						break;
					case "key":
						Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
						PlayerLoop.Run(0.1f);
						break;
					case "touch":
						string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
						Input.TouchAt(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
						PlayerLoop.Run(0.1f);
						break;
					case "wait": PlayerLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
					case "show": Show(); break;
					case "quit": return;
					default: Console.WriteLine("unknown command: " + line); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad command: " + line);
			}
		}
	}

	// The active object at a '/'-separated path from a root, or null (no placeholder is made).
	static GameObject Lookup(string path)
	{
		string[] parts = path.Split('/', 2);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent != null || t.name != parts[0]) continue;
			Transform c = parts.Length == 1 ? t : t.FindChild(parts[1]);
			if (c != null && c.gameObject.activeInHierarchy) return c.gameObject;
		}
		return null;
	}

	// The screen: each active object that shows text or a sprite, holds a script of the project or
	// answers a click, one a line with its path.
	static void Show()
	{
		Console.WriteLine("== scene " + Application.loadedLevelName + ", " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s");
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			GameObject go = t.gameObject;
			string scripts = string.Join(" ", go.GetComponents<MonoBehaviour>().Where(m => m.GetType().Assembly == typeof(Mainmenu).Assembly).Select(m => m.GetType().Name));
			UILabel label = go.GetComponents<UILabel>().FirstOrDefault(l => l.enabled);
			UISprite sprite = go.GetComponents<UISprite>().FirstOrDefault(s => s.enabled);
			string text = label != null ? label.text : go.GetComponents<TextMesh>().FirstOrDefault()?.text ?? go.GetComponents<UnityEngine.UI.Text>().FirstOrDefault()?.text;
			bool click = go.GetComponents<UIEventListener>().Any(l => l.onClick != null);
			if (scripts == "" && string.IsNullOrEmpty(text) && string.IsNullOrEmpty(sprite?.spriteName) && !click) continue;
			string path = go.name;
			for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
			Console.WriteLine(path + (scripts != "" ? "  [" + scripts + "]" : "") + (string.IsNullOrEmpty(text) ? "" : "  \"" + text.Replace("\n", "\\n") + "\"")
				+ (string.IsNullOrEmpty(sprite?.spriteName) ? "" : "  sprite:" + sprite.spriteName) + (click ? "  (click)" : ""));
		}
	}
}
