// Test helpers: a fresh stand-in engine for each test, with its own PlayerPrefs folder.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Engine
{
	// Clears the engine, the FSM record, the resources and the prefs (a new, empty prefs folder).
	public static void Fresh()
	{
		Host.Reset();
		// The same draws every run, so a test sees the same shots.
		UnityEngine.Random.InitState(1);
		Resources.Clear();
		PlayMakerFSM.EventsSent.Clear();
		StoreTesting.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", dir);
		File.Delete(PlayerPrefs.FilePath);
		PlayerPrefs.Reload();
	}

	// Imports the rosters and tournaments from src/Data, as the Title scene does.
	public static void ImportData()
	{
		Scene(Scenes.DataImport);
	}

	// No script failed: the errors the engine logged, if any, are the failure message.
	public static void NoErrors()
	{
		Xunit.Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}

	// Builds the objects of a scene and runs its first frame.
	public static void Scene(Action build)
	{
		Host.Build(build);
		Host.Frame();
	}
}
