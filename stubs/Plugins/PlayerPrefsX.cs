// Stand-in for PlayerPrefsX, a plugin that keeps arrays in PlayerPrefs. Only the string arrays that
// the scripts use; each array is stored under its key as one string of its own encoding:
// the element count, then each element escaped, separated by '|'.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetStringArray(string key, string[] values)
	{
		string[] parts = new string[values.Length + 1];
		parts[0] = values.Length.ToString();
		for (int i = 0; i < values.Length; i++) parts[i + 1] = Uri.EscapeDataString(values[i] ?? "");
		PlayerPrefs.SetString(key, string.Join("|", parts));
		return true;
	}

	// A key that was never stored gives defaultSize copies of defaultValue.
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			string[] filled = new string[defaultSize];
			for (int i = 0; i < defaultSize; i++) filled[i] = defaultValue;
			return filled;
		}
		return GetStringArray(key);
	}

	public static string[] GetStringArray(string key)
	{
		string stored = PlayerPrefs.GetString(key);
		if (stored == "") return new string[0];
		string[] parts = stored.Split('|');
		string[] values = new string[int.Parse(parts[0])];
		for (int i = 0; i < values.Length; i++) values[i] = Uri.UnescapeDataString(parts[i + 1]);
		return values;
	}
}
