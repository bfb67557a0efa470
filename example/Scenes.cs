// The engine's part of the start: the scenes that the build settings hold, built from the objects that
// their inspector fields need. Nothing here plays the game; the project's scripts do.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	// The launch scene: one object with GameLaunchScript.
	public static void Launch()
	{
		new GameObject("GameLaunch").AddComponent<GameLaunchScript>();
	}

	// The Title scene of a paid build.
	public static void Title() { Title(false, false); }

	public static void Title(bool freeVersion, bool amazonKindle)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();

		GameObject gui = new GameObject("MainGUI");
		titleScreenControl title = gui.AddComponent<titleScreenControl>();
		title.mainGuiFSM = gui.AddComponent<PlayMakerFSM>();
		title.isFreeVersion = freeVersion;
		title.isAmazonKindle = amazonKindle;
		title.isTitleMenu = true;
		title.skus = new string[1];
		title.buyGameButton = Child(gui, "BuyGameButton");
		title.buyGameButtonAmazon = Child(gui, "BuyGameButtonAmazon");
		title.restoreButton = Child(gui, "RestoreButton");
		GameObject career = Child(gui, "CareerButton");
		title.careerButton = career.AddComponent<UIButton>();
		title.careerButtonLabel = Child(career, "Label").AddComponent<UILabel>();
		title.careerButtonLock = Child(career, "Lock").AddComponent<UISprite>();
		GameObject buyLabel = Child(gui, "BuyGameLabel");
		title.buyGameLabel = buyLabel.AddComponent<UILabel>();
		title.buyGameLocalize = buyLabel.AddComponent<UILocalize>();
		title.testLabel = Child(gui, "TestLabel").AddComponent<UILabel>();

		GameObject prefs = new GameObject("Prefs");
		prefs.AddComponent<defaultPlayerPrefs>();
		prefs.AddComponent<InitialListenerVolume>();

		DataImport();
	}

	// The three importers, fed from src/Data.
	public static void DataImport()
	{
		GameObject data = new GameObject("DataImport");
		Import(data.AddComponent<tournamentTextImportToPrefs>(), "tournamentTextAsset", "tournaments.txt");
		Import(data.AddComponent<PlayerTextImportToPrefs>(), "playerTextAsset", "players.txt");
		Import(data.AddComponent<AItextImportToPrefs>(), "aiTextAsset", "ai.txt");
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// An importer's inspector: its text asset, and every string array as long as the file has rows.
	static void Import(MonoBehaviour importer, string assetField, string file)
	{
		string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));
		int rows = text.Split('\n').Length;
		foreach (FieldInfo f in importer.GetType().GetFields())
		{
			if (f.Name == assetField) f.SetValue(importer, new TextAsset(text));
			else if (f.FieldType == typeof(string[])) f.SetValue(importer, new string[rows]);
		}
	}
}
