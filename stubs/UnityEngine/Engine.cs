// A stand-in for the Unity engine, written from this project's calls: not the engine.
// The player loop: what the host calls to build scenes and run frames, and how messages reach scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedClock;
		internal static int frame;
		internal static int pendingLevel = -1;

		// Set while the host builds a scene: Awake waits until the whole scene is built.
		public static bool building;
		// What the game printed: log lines, scene loads, opened URLs, quit. The host reads and clears it.
		public static List<string> output = new List<string>();
		// The host's scene builder, called with the index that Application.LoadLevel asks for.
		public static Action<int> sceneBuilder;
		public static bool quit;

		// Hook for the host: every object of the scene, active or not, in the order they were made.
		public static List<GameObject> SceneObjects()
		{
			return objects.FindAll(go => go.InScene);
		}

		// Hook for the host and tests: clears everything, as a new run of the player.
		public static void Reset()
		{
			// The last run's scene goes first, so that OnDestroy lets go of what scripts keep in statics.
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			doomed.Clear();
			output.Clear();
			fixedClock = 0f;
			frame = 0;
			pendingLevel = -1;
			quit = false;
			building = false;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Physics.Reset();
			PlayerPrefs.Clear();
			AudioListener.volume = 1f;
			Application.loadedLevel = 0;
		}

		// Hook for the host: destroys the scene's objects, builds scene n with the builder, then wakes it.
		public static void LoadScene(int n)
		{
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.transform.parent == null) DestroyNow(go);
			doomed.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevel = n;
			building = true;
			try { sceneBuilder(n); }
			finally { building = false; }
			output.Add("scene " + n + " loaded");
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.transform.parent == null) Activated(go);
		}

		// Runs one frame of dt real seconds.
		public static void Frame(float dt)
		{
			frame++;
			float scaled = dt * Time.timeScale;
			Time.time += scaled;
			RunStarts();
			fixedClock += scaled;
			while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Running()) Send(b, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				RunStarts();
			}
			Time.deltaTime = scaled;
			foreach (MonoBehaviour b in Running()) Send(b, "Update");
			RunRoutines();
			foreach (GameObject go in GameObject.Active())
			{
				Animation a = go.animation;
				if (a != null && a.enabled) a.Sample();
			}
			foreach (MonoBehaviour b in Running()) Send(b, "LateUpdate");
			GUI.Begin();
			foreach (MonoBehaviour b in Running()) Send(b, "OnGUI");
			GUI.End();
			EndFrame();
			Input.NextFrame();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.InScene && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start");
				}
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.InScene && b.gameObject.activeInHierarchy) yield return b;
		}

		internal static void Activated(GameObject go)
		{
			if (building || !go.InScene || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>()) Awaken(b);
		}

		internal static void Awaken(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (Coroutine r in routines)
				if (!r.done && r.owner.gameObject != null && !r.owner.gameObject.activeInHierarchy) r.done = true;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
			methods[key] = m;
			return m;
		}

		// Calls a message on a script by name, with the argument where the method takes one.
		public static void Send(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return;
			object result = Call(b, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartRoutine(b, routine, null);
		}

		static object Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return null;
		}

		static void Report(Exception e)
		{
			output.Add(e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
		}

		static string FirstFrame(Exception e)
		{
			string trace = e.StackTrace ?? "";
			int at = trace.IndexOf(" at ");
			if (at < 0) return "";
			int end = trace.IndexOf('\n', at);
			return trace.Substring(at + 1, (end < 0 ? trace.Length : end) - at - 1).Trim();
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine r = new Coroutine();
			r.owner = owner;
			r.routine = routine;
			r.name = name;
			routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			try
			{
				if (!r.routine.MoveNext()) { r.done = true; return; }
			}
			catch (Exception e) { r.done = true; Report(e); return; }
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.resumeAt = wait == null ? float.MinValue : Time.time + wait.seconds;
			r.resumeFrame = frame + 1;
		}

		static void RunRoutines()
		{
			foreach (Coroutine r in routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.destroyed || !r.owner.gameObject.InScene) { r.done = true; continue; }
				if (!r.owner.gameObject.activeInHierarchy) continue;
				if (frame >= r.resumeFrame && Time.time >= r.resumeAt) Step(r);
			}
			routines.RemoveAll(r => r.done);
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine r in routines)
				if (r.owner == (object)owner && (name == null || r.name == name)) r.done = true;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void EndFrame()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time || d.Value == float.PositiveInfinity)
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
			if (pendingLevel >= 0) LoadScene(pendingLevel);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				if (c == null) { obj.destroyed = true; return; }
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Send((MonoBehaviour)c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
				return;
			}
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			DestroyTree(go);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Send((MonoBehaviour)c, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
			}
			objects.Remove(go);
		}
	}
}
