using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new start of the game: an empty scene, the game's statics as the program starts
// with them, and its own PlayerPrefs file.
public abstract class Engine : IDisposable
{
	static readonly List<(FieldInfo field, object value)> statics = typeof(GameManager).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsInitOnly && !f.IsLiteral)
		.Select(f => (f, Copy(f.GetValue(null)))).ToList();

	static object Copy(object value) => value is Array a ? a.Clone() : value;

	protected Engine()
	{
		PlayerLoop.Reset();
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json");
		NewStart();
		Debug.exceptionCount = 0;
	}

	// The next start of the program: its statics as it starts, reading what the last one saved.
	protected static void NewStart()
	{
		foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
		PlayerPrefs.Reload();
	}

	// Loads a scene of the host's scene table, as the game does, and runs its first frames.
	protected static void Load(string scene)
	{
		if (PlayerLoop.Scenes.Count == 0) Scenes.Register();
		PlayerLoop.LoadNow(scene);
		PlayerLoop.Run(0.5f);
	}

	// A touch (through the host) where the camera (by default the main one) sees the point.
	protected static void Touch(Vector3 at, Camera camera = null)
	{
		Vector3 p = (camera ?? Camera.main).WorldToScreenPoint(at);
		Program.Command(FormattableString.Invariant($"touch {p.x} {p.y}"));
	}

	public void Dispose()
	{
		PlayerLoop.Reset();
		File.Delete(PlayerPrefs.FilePath);
	}
}
