// Stand-in for the Unity engine's static services: Time, Application, Screen, Input, Debug, Resources,
// QualitySettings, Handheld. Input and the screen size are state that the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, unscaledTime, realtimeSinceStartup, fixedTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get { return Host.frameCount; } }
		internal static void Reset() { time = deltaTime = unscaledTime = realtimeSinceStartup = fixedTime = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; }
		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			unscaledTime += step;
			realtimeSinceStartup += step;
			if (timeScale > 0f) fixedTime += fixedDeltaTime;
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor, LinuxPlayer }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor;
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void Quit() { Host.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static float dpi = 320f;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { width = w; height = h; }
	}

	public enum KeyCode { None, Escape, Space, Return, Menu, Mouse0 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		// Keys released in this frame and the touches on the screen: the host sets them.
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static Touch GetTouch(int i) { return touches[i]; }
		internal static void EndFrame() { keysUp.Clear(); }
		internal static void Reset() { keysUp.Clear(); keysHeld.Clear(); touches = new Touch[0]; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Host.Errors.Add(message + ""); Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Host.LogException(e); }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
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
		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return o != null && type.IsInstanceOfType(o) ? o : null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld
	{
		public static bool activityIndicatorShown;
		public static AndroidActivityIndicatorStyle activityIndicatorStyle;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { activityIndicatorStyle = style; }
		public static void StartActivityIndicator() { activityIndicatorShown = true; }
		public static void StopActivityIndicator() { activityIndicatorShown = false; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset() { text = ""; }
		public TextAsset(string text) { this.text = text; }
	}
}
