// Stand-in for the Unity engine's static services: Time, Application, Screen, Input, Debug, Resources,
// QualitySettings, Handheld. Input and the screen size are state that the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, unscaledTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		internal static void Reset() { time = deltaTime = unscaledTime = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; }
		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			unscaledTime += step;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		/// <summary>
		/// This stub only stores the width and height; the fullscreen flag and refresh rate are
		/// ignored, whereas Unity applies them as well.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { width = w; height = h; }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		// Keys released in this frame and the touches on the screen: the host sets them.
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		internal static void EndFrame() { keysUp.Clear(); }
		internal static void Reset() { keysUp.Clear(); touches = new Touch[0]; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		/// <summary>
		/// Unlike Unity's Debug.LogError, this also adds the message to Host.Errors, which
		/// Engine.NoErrors turns into a test failure.
		/// </summary>
		public static void LogError(object message) { Host.Errors.Add(message + ""); Console.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		// The host registers the assets that a build would hold under Resources/.
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static void Clear() { assets.Clear(); }
		public static Object Load(string path)
		{
			Object o;
			return assets.TryGetValue(path, out o) ? o : null;
		}
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld
	{
		public static bool activityIndicatorShown;
		/// <summary>
		/// The body is empty, so the chosen style has no effect in this stub; Unity sets the
		/// indicator style shown on the device.
		/// </summary>
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { activityIndicatorShown = true; }
		public static void StopActivityIndicator() { activityIndicatorShown = false; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}
}
