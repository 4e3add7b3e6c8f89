using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and its own PlayerPrefs file.
public abstract class Engine : IDisposable
{
	protected Engine()
	{
		PlayerLoop.Reset();
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json");
		PlayerPrefs.Reload();
		// a new start of the game: its data are read again from this test's PlayerPrefs
		GameManager.isLoadGameData = true;
		Debug.exceptionCount = 0;
	}

	// Loads a scene of the host's scene table, as the game does, and runs its first frames.
	protected static void Load(string scene)
	{
		if (PlayerLoop.Scenes.Count == 0) Scenes.Register();
		PlayerLoop.LoadNow(scene);
		PlayerLoop.Run(0.5f);
	}

	public void Dispose()
	{
		PlayerLoop.Reset();
		File.Delete(PlayerPrefs.FilePath);
	}
}
