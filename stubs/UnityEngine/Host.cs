// Stand-in for the Unity engine's player loop. It is the host's side of the engine: the example and
// the tests register scenes, build objects, run frames and read what happened (levels loaded, errors).
// Awake and OnEnable when a component comes alive, Start before its first Update, FixedUpdate, Update,
// LateUpdate, coroutines, Invoke, Destroy at the end of the frame and Application.LoadLevel, as Unity
// runs them. An exception in a callback is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the objects built through it frame by frame in place of Unity's player loop. Scenes,
	/// objects, queued Starts, coroutines, invokes and deferred destroys all live in static lists,
	/// so state carries over between runs until Reset clears it. Build and Clone hold every Awake
	/// until a whole tree exists. Frame then drives Start, FixedUpdate, Update, invokes,
	/// coroutines, LateUpdate, destruction and level loads, in that order.
	/// </summary>
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Component> pendingWake = new List<Component>();
		static readonly List<Component> startQueue = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;
		static string pendingLevel;
		public static int frameCount;
		// What happened, for the host to read.
		public static readonly List<string> LevelsLoaded = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested;
		// Time that one frame moves on (scaled by Time.timeScale).
		public static float FrameStep = 0.02f;

		class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		// Clears the whole engine: objects, scenes, queues, time, input and what happened.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); scenes.Clear(); pendingWake.Clear(); startQueue.Clear(); coroutines.Clear();
			invokes.Clear(); destroyQueue.Clear(); LevelsLoaded.Clear(); Errors.Clear();
			building = 0; pendingLevel = null; frameCount = 0; QuitRequested = false;
			Time.Reset(); Input.Reset(); Application.loadedLevelName = ""; AudioListener.volume = 1f;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Builds objects the way a scene or prefab holds them: every Awake waits until the build is done,
		// so the inspector fields set in build are there when the scripts wake.
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			List<Component> wake = pendingWake.ToList();
			pendingWake.Clear();
			foreach (Component c in wake) if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		// Runs frames for this much real time (paused or not).
		public static void RunSeconds(float seconds)
		{
			float end = Time.unscaledTime + seconds - FrameStep / 2;
			while (Time.unscaledTime < end) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.Advance(FrameStep);
			RunStarts();
			// When timeScale is above 0, FixedUpdate runs exactly once per frame here, whatever
			// FrameStep is, while Unity calls it zero or more times per frame to keep a fixed
			// timestep; with timeScale at 0 it is skipped, as in Unity.
			if (Time.timeScale > 0f)
			{
				CallAll("FixedUpdate");
				foreach (Coroutine co in coroutines.ToList()) if (co.waitFixed && !co.done) { co.waitFixed = false; Step(co); }
			}
			CallAll("Update");
			foreach (Invocation inv in invokes.ToList())
			{
				if (!invokes.Contains(inv) || inv.at > Time.time) continue;
				if (inv.repeat > 0f) inv.at += inv.repeat; else invokes.Remove(inv);
				// A method name that matches nothing is dropped here without any message, whereas
				// Unity logs an error that the invoked method couldn't be called.
				if (!inv.owner.destroyed) Call(inv.owner, inv.method, null, false);
			}
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.waitFixed || co.resumeFrame >= frameCount) continue;
				if (co.waitingFor != null && !co.waitingFor.done) continue;
				if (co.resumeAt > Time.time) continue;
				co.waitingFor = null; co.resumeAt = -1f;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			CallAll("LateUpdate");
			foreach (var d in destroyQueue.ToList()) if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadNow(level); }
			Input.EndFrame();
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }
		static void LoadNow(string name)
		{
			foreach (GameObject go in objects.ToList()) if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Application.loadedLevelName = name;
			LevelsLoaded.Add(name);
			Build(build);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// Makes an object a prefab, an asset that Instantiate copies: it leaves the scene, is not found
		// and gets no callbacks. Built inside Build, its scripts never wake.
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in go.transform.Hierarchy())
			{
				objects.Remove(g);
				pendingWake.RemoveAll(c => c.gameObject == g);
			}
			return go;
		}
		internal static IEnumerable<GameObject> Objects() { return objects.Where(o => !o.destroyed).ToList(); }

		internal static void ComponentAdded(Component c)
		{
			SerializedDefaults(c);
			if (building > 0) { pendingWake.Add(c); return; }
			if (c.gameObject.activeInHierarchy) Wake(c);
		}

		// As Unity's serialization leaves them: a serialized string is "" and a serialized array empty, never null.
		static void SerializedDefaults(Component c)
		{
			if (c.GetType().Assembly == typeof(Host).Assembly) return;
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				// Only public fields get these defaults here, while Unity also fills private
				// fields marked SerializeField.
				if (f.IsNotSerialized || f.IsInitOnly || !f.IsPublic || f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
		}

		static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null, false);
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledFlag && !c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy)
			{
				c.enabledCalled = true;
				Call(c, "OnEnable", null, false);
			}
			if (c is MonoBehaviour && !c.started && !c.startQueued) { c.startQueued = true; startQueue.Add(c); }
		}

		static void Sleep(Component c)
		{
			if (!c.enabledCalled) return;
			c.enabledCalled = false;
			Call(c, "OnDisable", null, false);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (building > 0) { if (nowActive) pendingWake.AddRange(go.transform.Hierarchy().SelectMany(g => g.components)); return; }
			foreach (GameObject g in go.transform.Hierarchy().ToList())
			{
				if (g != go && !g.activeSelfFlag) continue;
				foreach (Component c in g.components.ToList())
				{
					if (nowActive) Wake(c);
					else
					{
						Sleep(c);
						coroutines.Where(co => co.owner == c).ToList().ForEach(co => co.done = true);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building > 0 || !b.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabledFlag) Wake(b); else Sleep(b);
		}

		static void RunStarts()
		{
			for (int guard = 0; guard < 10 && startQueue.Count > 0; guard++)
			{
				foreach (Component c in startQueue.ToList())
				{
					if (c.destroyed) { startQueue.Remove(c); continue; }
					Behaviour b = (Behaviour)c;
					if (!b.enabledFlag || !c.gameObject.activeInHierarchy) continue;
					startQueue.Remove(c);
					c.started = true;
					Call(c, "Start", null, false);
				}
				if (startQueue.All(c => !((Behaviour)c).isActiveAndEnabled)) break;
			}
		}

		static void CallAll(string method)
		{
			foreach (GameObject go in objects.ToList())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToList())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null && m.started && m.enabledFlag && !m.destroyed && go.activeInHierarchy) Call(m, method, null, false);
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			string key = type.FullName + ":" + name + ":" + withArgument;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).OrderBy(mi => mi.GetParameters().Length == (withArgument ? 1 : 0) ? 0 : 1).ToArray();
				if (candidates.Length > 0) found = candidates[0];
			}
			methods[key] = found;
			return found;
		}

		// Calls a method by name, as a message does; a method that returns IEnumerator is started as a coroutine.
		internal static bool Call(Component c, string name, object value, bool withArgument)
		{
			MethodInfo m = FindMethod(c.GetType(), name, withArgument);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new object[] { value != null || !p.IsValueType ? value : Activator.CreateInstance(p) };
			}
			try
			{
				object result = m.Invoke(c, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
			return true;
		}

		internal static bool Deliver(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToList()) if (c is MonoBehaviour && !c.destroyed) received |= Call(c, name, value, value != null);
			return received;
		}

		internal static void LogException(Exception e)
		{
			string[] frames = (e.StackTrace ?? "").Split('\n');
			string where = frames.FirstOrDefault(f => !f.Contains(" System.")) ?? "";
			Errors.Add(e.GetType().Name + ": " + e.Message + " " + where.Trim());
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (co.owner.destroyed) { co.done = true; return; }
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; LogException(e); return; }
			object y = co.routine.Current;
			co.resumeFrame = frameCount;
			if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WaitForFixedUpdate) co.waitFixed = true;
			else if (y is Coroutine) co.waitingFor = (Coroutine)y;
			else if (y is IEnumerator) co.waitingFor = StartCoroutine(co.owner, (IEnumerator)y);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines) if (co.owner == owner) co.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (GameObject g in go.transform.Hierarchy().ToList())
				{
					foreach (Component c in g.components.ToList()) DestroyComponent(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				Transform p = go.transform.parent;
				if (p != null) p.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) { DestroyComponent(comp); comp.gameObject.components.Remove(comp); return; }
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			Sleep(c);
			if (c.awoken) Call(c, "OnDestroy", null, false);
			c.destroyed = true;
			foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
			invokes.RemoveAll(i => i.owner == c);
		}

		// Instantiate: copies the object, its children and their components; references inside the copy
		// point at the copy, as Unity does.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original == null ? null : original.Copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject copy;
			try { copy = CloneTree(source, null, map); }
			finally { building--; }
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				Component c = o as Component;
				if (c != null) RemapFields(c, map);
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (building == 0)
			{
				List<Component> wake = pendingWake.Where(c => map.ContainsValue(c)).ToList();
				pendingWake.RemoveAll(c => wake.Contains(c));
				foreach (Component c in wake) if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			copy.tag = source.tag; copy.layer = source.layer; copy.activeSelfFlag = source.activeSelfFlag;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			if (parent != null) { ct.SetParent(parent, false); }
			ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				CopyFields(c, n);
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
				pendingWake.Add(n);
			}
			foreach (Transform child in st.children.ToList()) CloneTree(child.gameObject, ct, map);
			return copy;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void CopyFields(Component from, Component to)
		{
			bool engineType = from.GetType().Assembly == typeof(Host).Assembly;
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				if (f.IsNotSerialized || f.IsInitOnly) continue;
				// Script fields are copied only when public, so private fields marked
				// SerializeField come out at their defaults, where Unity copies them. Arrays are
				// cloned one level deep, and instances of serializable classes held in fields stay
				// shared with the original, where Unity gives the copy its own.
				if (!engineType && !f.IsPublic) continue;
				object v = f.GetValue(from);
				System.Array a = v as System.Array;
				if (a != null) v = a.Clone();
				f.SetValue(to, v);
			}
		}

		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				if (f.IsInitOnly) continue;
				object v = f.GetValue(c);
				Object o = v as Object;
				Object mapped;
				if (o != null && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
				System.Array a = v as System.Array;
				if (a != null)
					for (int i = 0; i < a.Length; i++)
					{
						Object e = a.GetValue(i) as Object;
						if (e != null && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
					}
			}
		}
	}
}
