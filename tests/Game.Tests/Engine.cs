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
	}

	public void Dispose()
	{
		PlayerLoop.Reset();
		File.Delete(PlayerPrefs.FilePath);
	}
}
