/*
 * Drives the game through typed text commands. The constructor resets the engine and the scripts'
 * statics, then applies the command-line options for platform, screen, dpi, seed and flags. It
 * then loads player prefs and scene 0. Each Run call turns one command into simulated pointer or
 * key input and fixed-length frames, then returns what the game printed followed by the command's
 * own reply. Pointer input always goes to the mouse, and on iPhone or Android also to a single
 * touch. Show walks the active scene objects and reports GUI output, texts, screen positions,
 * visibility and effect state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

// Runs the game on the stand-in engine: options, frames at 60 a second, the typed commands and
// what the screen shows.
public class Host
{
	public const float FrameTime = 1f / 60f;
	public static bool demo;
	public static bool cheat;
	/// <summary>
	/// Once Engine.quit is true, Frame and Wait stop advancing the engine.
	/// </summary>
	public bool Ended { get { return Engine.quit; } }
	/// <summary>
	/// Set once in the constructor after the options, and read by Pointer and Press to decide
	/// whether touches are filled as well as the mouse.
	/// </summary>
	bool touchPlatform;

	public Host(params string[] args)
	{
		// Engine and statics are reset first, so a second Host in the same process starts from the
		// same state as the first.
		Engine.Reset();
		FreshStatics();
		string prefs = "playerprefs.txt";
		demo = cheat = false;
		AndroidJavaObject.densityDpi = 160;
		Screen.dpi = 160;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.width = 1024;
		Screen.height = 768;
		UnityEngine.Random.InitState(1);
		// An option's value is taken from the next argument through ++i, so a trailing "--seed"
		// with no value throws out of the constructor. For example, "--screen 800x600" sets width
		// 800 and height 600.
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--prefs": prefs = args[++i]; break;
				case "--platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]); break;
				case "--screen":
					string[] wh = args[++i].Split('x');
					Screen.width = int.Parse(wh[0]);
					Screen.height = int.Parse(wh[1]);
					break;
				case "--dpi": Screen.dpi = AndroidJavaObject.densityDpi = int.Parse(args[++i]); break;
				case "--seed": UnityEngine.Random.InitState(int.Parse(args[++i])); break;
				case "--demo": demo = true; break;
				case "--cheat": cheat = true; break;
				default: throw new ArgumentException("unknown option " + args[i]);
			}
		}
		touchPlatform = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
		// Prefs are loaded and the scene builder is set before scene 0 is built and its first
		// frame runs.
		PlayerPrefs.Load(prefs);
		Engine.sceneBuilder = Scenes.Make;
		Load(0);
	}

	// The scripts' static fields as a launch finds them, put back for each new run of the player.
	static Dictionary<FieldInfo, object> statics;

	static void FreshStatics()
	{
		// The snapshot is taken only on the first construction, and later runs write it back. Open
		// generic types, constants and readonly fields are skipped, since they can't be read or
		// set this way.
		if (statics == null)
		{
			statics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(MenuInterface).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!t.ContainsGenericParameters && !f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, s.Value);
	}

	// Builds scene n and runs its first frame, as the player does.
	void Load(int n)
	{
		Engine.LoadScene(n);
		Frame();
	}

	public void End()
	{
		PlayerPrefs.Save();
	}

	// What the game printed since the last call.
	public string Output()
	{
		StringBuilder sb = new StringBuilder();
		foreach (string line in Engine.output) sb.AppendLine(line);
		// Clearing the buffer means each printed line is returned only once.
		Engine.output.Clear();
		return sb.ToString();
	}

	public string Run(string command)
	{
		string[] words = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank command runs no frame and leaves printed output waiting for the next call.
		if (words.Length == 0) return "";
		StringBuilder sb = new StringBuilder();
		try { Command(words, sb); }
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException || e is IndexOutOfRangeException)
		{
			sb.AppendLine(words[0] + ": " + (e is IndexOutOfRangeException ? "missing argument" : e.Message));
		}
		// The game's output from the command's frames comes before the command's reply.
		return Output() + sb.ToString();
	}

	void Command(string[] words, StringBuilder sb)
	{
		switch (words[0])
		{
			case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "click": Press(new[] { Point(words[1]) }); break;
			case "drag":
				List<Vector3> points = new List<Vector3>();
				for (int i = 1; i < words.Length; i++) points.Add(Point(words[i]));
				Press(points.ToArray());
				break;
			// The key is down for one frame and up for the next, so the command takes two frames.
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
				Input.SetKey(key, true);
				Frame();
				Input.SetKey(key, false);
				Frame();
				break;
			case "load": Load(int.Parse(words[1])); break;
			case "show": sb.Append(Show()); break;
			case "prefs": foreach (string line in PlayerPrefs.Lines()) sb.AppendLine(line); break;
			case "quit": Engine.quit = true; break;
			default: sb.AppendLine("unknown command " + words[0]); break;
		}
	}

	void Frame()
	{
		if (!Engine.quit) Engine.Frame(FrameTime);
	}

	public void Wait(float seconds)
	{
		// For example, "wait 0.5" runs 30 frames. Math.Round rounds halves to even, so a time of
		// half a frame or less runs none.
		int frames = (int)Math.Round(seconds * 60f);
		for (int i = 0; i < frames && !Engine.quit; i++) Frame();
	}

	// Presses at the first point, moves through the others, and releases at the last. A drag holds
	// each point two frames, so that a physics step (50 a second, fewer than frames) sees it.
	void Press(Vector3[] points)
	{
		// A click takes two frames: press, then release. A three-point drag takes seven: two held
		// frames per point, then the release. A drag with no points fails at points[-1] and
		// replies "missing argument".
		for (int i = 0; i < points.Length; i++)
		{
			Pointer(points[i], true, i == 0 ? TouchPhase.Began : TouchPhase.Moved);
			Frame();
			if (points.Length == 1) continue;
			Pointer(points[i], true, TouchPhase.Stationary);
			Frame();
		}
		Pointer(points[points.Length - 1], false, TouchPhase.Ended);
		Frame();
		// The touch list is emptied after the release frame, while the mouse stays at the last
		// point, unheld.
		if (touchPlatform) Input.touches = new Touch[0];
	}

	void Pointer(Vector3 p, bool held, TouchPhase phase)
	{
		Input.SetMouse(p, held);
		if (touchPlatform)
			Input.touches = new[] { new Touch { fingerId = 0, position = new Vector2(p.x, p.y), phase = phase } };
	}

	// X,Y in screen pixels, or an active object's name or a/b path (a trailing "(Clone)" may be left off).
	public static Vector3 Point(string p)
	{
		string[] xy = p.Split(',');
		float x, y;
		// Both parts must parse as invariant-culture floats. Otherwise, as with "10,abc", the text
		// is looked up as an object path.
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			return new Vector3(x, y, 0);
		GameObject go = Find(p);
		if (go == null) throw new ArgumentException("no active object " + p);
		// This needs a main camera, and the depth of the screen point is dropped.
		Vector3 s = Camera.main.WorldToScreenPoint(go.transform.position);
		return new Vector3(s.x, s.y, 0);
	}

	static bool NameIs(GameObject go, string name) { return go.name == name || go.name == name + "(Clone)"; }

	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			Transform t = go.transform;
			int i = parts.Length - 1;
			// The last path part is matched against the object and earlier parts against its
			// ancestors, so "a/b" finds any b whose parent is a, root or not. The first active
			// match in scene order wins.
			while (i >= 0 && t != null && NameIs(t.gameObject, parts[i])) { t = t.parent; i--; }
			if (i < 0) return go;
		}
		return null;
	}

	/// <summary>
	/// Rounds to whole pixels.
	/// </summary>
	static string F(float f) { return f.ToString("0", CultureInfo.InvariantCulture); }

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GUICall call in GUI.lastFrame) sb.AppendLine("gui " + call);
		Camera cam = Camera.main;
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			GUITexture gt = go.GetComponent<GUITexture>();
			if (gt != null && gt.enabled)
				sb.AppendLine("guitexture " + go.name + " " + gt.pixelInset + " " + (gt.texture == null ? "(none)" : gt.texture.name));
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled)
				sb.AppendLine("guitext " + go.name + " \"" + text.text + "\" at " + F(go.transform.position.x * Screen.width) + "," + F(go.transform.position.y * Screen.height));
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null) sb.AppendLine("textmesh " + Path(go) + " \"" + mesh.text + "\"");
			ParticleSystem ps = go.GetComponent<ParticleSystem>();
			if (ps != null && ps.isPlaying) sb.AppendLine("particles " + Path(go) + " playing");
			string state = State(go, cam);
			Renderer r = go.GetComponent<Renderer>();
			Collider c = go.GetComponent<Collider>();
			// An object with neither renderer nor collider, or any object when there is no main
			// camera, reports only its state line.
			if ((r == null && c == null) || cam == null)
			{
				if (state != "") sb.AppendLine("state " + Path(go) + state);
				continue;
			}
			Vector3 s = cam.WorldToScreenPoint(go.transform.position);
			// Past 1000 the engine's default far clip plane hides it.
			bool onScreen = s.z > 0 && s.z <= 1000 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
			string material = r == null ? "-" : r.sharedMaterials.Length == 0 || r.sharedMaterials[0] == null ? "(none)" : Material(r.sharedMaterials[0]);
			sb.AppendLine("object " + Path(go) + " " + material + " at " + F(s.x) + "," + F(s.y) + " " + (onScreen && (r == null || r.enabled) ? "visible" : "hidden"));
			if (state != "") sb.AppendLine("state " + Path(go) + state);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Up to two decimals, with "-0" shown as "0" so tiny negative values don't change the text.
	/// </summary>
	static string G(float f) { string s = f.ToString("0.##", CultureInfo.InvariantCulture); return s == "-0" ? "0" : s; }

	static string V(Vector3 v) { return G(v.x) + "," + G(v.y) + "," + G(v.z); }

	// What the effect scripts change beyond place and look: an object's turn (in the world) and
	// scale, tint and scrolled texture, a line's far end; a legacy emitter and its force, a light,
	// the animation playing.
	static string State(GameObject go, Camera cam)
	{
		StringBuilder sb = new StringBuilder();
		Renderer r = go.GetComponent<Renderer>();
		if (r != null || go.GetComponent<Collider>() != null)
		{
			Vector3 e = go.transform.eulerAngles;
			// DeltaAngle maps 0 to 360 into -180 to 180, so an angle of 350 is shown as -10.
			int x = (int)Math.Round(Mathf.DeltaAngle(0, e.x)), y = (int)Math.Round(Mathf.DeltaAngle(0, e.y)), z = (int)Math.Round(Mathf.DeltaAngle(0, e.z));
			if (x != 0 || y != 0 || z != 0) sb.Append(" turned " + x + "," + y + "," + z);
			if (V(go.transform.localScale) != "1,1,1") sb.Append(" scale " + V(go.transform.localScale));
		}
		Material m = r == null || r.sharedMaterials.Length == 0 ? null : r.sharedMaterials[0];
		if (m != null && m.GetColor("_TintColor").a != 1f) sb.Append(" tint " + G(m.GetColor("_TintColor").a));
		Vector2 uv = m == null ? new Vector2(0, 0) : m.GetTextureOffset("_MainTex");
		// The formatted text is compared, so an offset that rounds to zero is not reported.
		if (G(uv.x) + "," + G(uv.y) != "0,0") sb.Append(" uv " + G(uv.x) + "," + G(uv.y));
		LineRenderer line = r as LineRenderer;
		// Index 1 is the line's far end, shown in screen pixels.
		if (line != null && cam != null) { Vector3 s = cam.WorldToScreenPoint(line.positions[1]); sb.Append(" line to " + F(s.x) + "," + F(s.y)); }
		ParticleEmitter pe = go.GetComponent<ParticleEmitter>();
		// An emitter reports "still" when emission is off or its maximum emission is zero.
		if (pe != null) sb.Append((pe.emit && pe.maxEmission > 0 ? " emitting" : " still") + " size " + G(pe.maxSize));
		ParticleAnimator pa = go.GetComponent<ParticleAnimator>();
		if (pa != null) sb.Append(" force " + V(pa.force));
		Light light = go.GetComponent<Light>();
		if (light != null) sb.Append(" light " + G(light.intensity));
		Animation a = go.GetComponent<Animation>();
		if (a != null && a.isPlaying) sb.Append(" anim " + a.playing);
		return sb.ToString();
	}

	// A material's name, and its texture where a script set one.
	static string Material(Material m)
	{
		return m.mainTexture == null ? m.name : m.name + "(" + m.mainTexture.name + ")";
	}

	static string Path(GameObject go)
	{
		string path = go.name;
		// Builds the full path from the root. Find accepts this path back, since it matches from
		// the object upward.
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}
}
