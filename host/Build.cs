/*
 * Static helpers, imported by the scene builders with using static, that each make an object or
 * add a component, set the fields an inspector would hold, and return the result so callers can
 * keep setting fields on it. Obj makes objects in the scene and Prefab makes objects kept for
 * instantiation; the other helpers add components to either kind.
 */
using System;
using UnityEngine;

// What the editor did for a scene: objects, components, inspector values, and blank placeholders
// for art and sound named after the field they fill.
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, Vector3 localPosition, string tag = null)
	{
		GameObject go = Obj(name, parent, tag);
		// This runs after Obj has parented the object, so the position is relative to the parent;
		// with a null parent it is a world position.
		go.transform.localPosition = localPosition;
		return go;
	}

	// Kept out of the scene until something instantiates it.
	public static GameObject Prefab(string name, string tag = null)
	{
		GameObject go = GameObject.Prefab(name);
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		// The result is cast to the requested T, so callers can set that component's own fields
		// right away.
		return (T)go.AddComponent(typeof(T));
	}

	public static Texture2D Tex(string name) { return new Texture2D(name); }
	public static Material Mat(string name) { return new Material(name); }
	public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }
	public static Font Font(string name) { return new Font(name); }

	public static Renderer Look(GameObject go, string material)
	{
		Renderer r = Add<Renderer>(go);
		// The material list is replaced by one new material, which is why callers tint through
		// sharedMaterials[0].
		r.sharedMaterials = new[] { Mat(material) };
		return r;
	}

	public static GUITexture GuiTexture(GameObject go, string texture, bool enabled = true)
	{
		GUITexture gt = Add<GUITexture>(go);
		gt.texture = Tex(texture);
		// Fade passes false for the load screen's texture, so it starts hidden, while the black
		// screen's starts shown.
		gt.enabled = enabled;
		return gt;
	}

	public static Animation Anim(GameObject go, params string[] clips)
	{
		// A new Animation is added on every call, unlike Battle.Clips, which reuses one already on
		// the object.
		Animation a = Add<Animation>(go);
		foreach (string clip in clips) a.AddClip(clip, 1f);
		return a;
	}

	public static SphereCollider Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider c = Add<SphereCollider>(go);
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider c = Add<BoxCollider>(go);
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}

	// The main camera at the given point, looking along +z.
	public static GameObject MainCamera(Vector3 position)
	{
		// The MainCamera tag is the one Unity's Camera.main looks up.
		GameObject cam = Obj("Main Camera", null, position, "MainCamera");
		Add<Camera>(cam);
		Add<AudioListener>(cam);
		return cam;
	}

	// The camera's fade, with its load and black screen prefabs.
	public static CameraFade Fade(GameObject cam)
	{
		CameraFade cf = Add<CameraFade>(cam);
		cf.fadeOutTexture = Tex("fadeOutTexture");
		cf.loadScreenPrefab = Prefab("LoadScreen");
		Add<LoadScreen>(cf.loadScreenPrefab);
		GuiTexture(cf.loadScreenPrefab, "loadScreenPrefab", false);
		cf.blackScreenPrefab = Prefab("BlackScreen");
		Add<BlackScreen>(cf.blackScreenPrefab);
		GuiTexture(cf.blackScreenPrefab, "blackScreenPrefab");
		return cf;
	}
}
