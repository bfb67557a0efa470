// The start: registers the launch and Title scenes, loads the launch scene, runs frames until the
// Title scene has started and settled, saves and quits, printing what happened.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Host.RegisterScene("Launch", Scenes.Launch);
		Host.RegisterScene("Title", Scenes.Title);
		Console.WriteLine("First launch: " + (PlayerPrefs.GetInt("openedYet") != 12345 ? "yes" : "no, prefs from " + PlayerPrefs.FilePath));
		Application.LoadLevel("Launch");
		// Runs at most 600 frames and stops as soon as the loaded level is Title; if Title never
		// loads, the loop simply ends and the run goes on.
		for (int frame = 0; frame < 600 && Application.loadedLevelName != "Title"; frame++) Host.Frame();
		Host.RunSeconds(2f);
		PlayerPrefs.Save();
		Console.WriteLine("Levels loaded: " + string.Join(", ", Host.LevelsLoaded));
		Console.WriteLine("Frame rate " + Application.targetFrameRate + ", quality level " + QualitySettings.GetQualityLevel());
		Console.WriteLine("FSM events sent: " + string.Join(", ", PlayMakerFSM.EventsSent));
		Console.WriteLine("Opponents drawn: " + PlayerPrefs.GetInt("player1tournament_AI1") + " " + PlayerPrefs.GetInt("player1tournament_AI2") + " "
			+ PlayerPrefs.GetInt("player1tournament_AI3") + " " + PlayerPrefs.GetInt("player1tournament_AI4") + " " + PlayerPrefs.GetInt("player1tournament_AI6") + " "
			+ PlayerPrefs.GetInt("player1tournament_AI7") + " " + PlayerPrefs.GetInt("player1tournament_AI8"));
		// A key never stored comes back as an empty array, so a count of 0 means nothing was
		// imported under that key.
		Console.WriteLine("Tournaments imported: " + PlayerPrefsX.GetStringArray("tournamentNames").Length + ", players: "
			+ PlayerPrefsX.GetStringArray("playerNames").Length + ", AI: " + PlayerPrefsX.GetStringArray("aiNames").Length);
		Console.WriteLine("Errors: " + Host.Errors.Count);
		foreach (string e in Host.Errors) Console.WriteLine("  " + e);
		// The exit code is 0 only when the host recorded no errors, and 1 otherwise.
		return Host.Errors.Count == 0 ? 0 : 1;
	}
}
