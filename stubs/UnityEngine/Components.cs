// A stand-in for the Unity engine, written from this project's calls: not the engine.
// Plain data components: they keep what the scripts set, for the host and the tests to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
	}

	public sealed class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;

		public Material(string name) { this.name = name; }
		internal Material(Material source) : this(source.name)
		{
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			mainTexture = source.mainTexture;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(1, 1, 1, 1); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		// Hook for the host: the offset a script set.
		public Vector2 GetTextureOffset(string propertyName) { Vector2 o; offsets.TryGetValue(propertyName, out o); return o; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		[System.NonSerialized] bool ownMaterials;

		// As the engine does, the first use of material(s) gives this renderer its own copies.
		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { sharedMaterials = new Material[] { value }; ownMaterials = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!ownMaterials)
				{
					ownMaterials = true;
					for (int i = 0; i < sharedMaterials.Length; i++) sharedMaterials[i] = new Material(sharedMaterials[i]);
				}
				return sharedMaterials;
			}
		}
	}

	public sealed class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying;
		public AudioClip lastOneShot;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// PlayOneShot here only records the clip in lastOneShot; Unity plays it.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public sealed class AnimationState : TrackedReference
	{
		public string name;
		public int layer;
		public float speed = 1f;
		public float length;
		internal float startedAt = float.NegativeInfinity;
		internal AnimationEvent[] events;
		internal float sampled = float.PositiveInfinity;
	}

	// A message the art sends to the clip's object when the clip, playing, passes time.
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class Animation : Behaviour
	{
		public List<AnimationState> states = new List<AnimationState>();
		public string playing;

		// Hook for the host: a clip of this name and length, with the art's events; it replaces a
		// clip of the same name.
		public void AddClip(string name, float length, params AnimationEvent[] events)
		{
			states.RemoveAll(s => s.name == name);
			states.Add(new AnimationState { name = name, length = length, events = events });
		}

		// Each frame: sends the events that a started clip passed since the last frame to the
		// scripts on this object.
		internal void Sample()
		{
			foreach (AnimationState s in states)
			{
				float at = Time.time - s.startedAt;
				foreach (AnimationEvent e in s.events)
					if (s.sampled < e.time && e.time <= at && e.time <= s.length)
						foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Send(b, e.functionName);
				s.sampled = at;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states) if (s.name == name) return s;
				return null;
			}
		}

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			s.startedAt = Time.time;
			s.sampled = -1f;
			// A clip on a higher layer stays the one seen until it has run its length.
			AnimationState top = playing == null ? null : this[playing];
			if (top == null || top.layer <= s.layer || Time.time - top.startedAt >= top.length) playing = name;
			return true;
		}

		/// <summary>
		/// CrossFade here ignores fadeLength and mode and just calls Play, so the clip takes over
		/// at once; Unity blends it in over fadeLength.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
		/// <summary>
		/// Blend here plays or stops the clip depending on whether targetWeight is above zero;
		/// Unity moves the clip's weight toward targetWeight and leaves other clips running.
		/// </summary>
		public void Blend(string name, float targetWeight) { if (targetWeight > 0f) Play(name); else Stop(name); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.startedAt = Time.time; }

		public bool isPlaying
		{
			get
			{
				AnimationState s = playing == null ? null : this[playing];
				return s != null && Time.time - s.startedAt < s.length;
			}
		}
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying;
		public Color startColor = new Color(1, 1, 1, 1);
		public float startSize = 1f;
		public float startRotation;
		Particle[] particles = new Particle[0];

		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
		}

		/// <summary>
		/// Play and Stop here only flip isPlaying; Unity's start and stop emission, whereas here
		/// the particles change only through SetParticles.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public int particleCount { get { return particles.Length; } }

		public int GetParticles(Particle[] into)
		{
			int n = System.Math.Min(into.Length, particles.Length);
			System.Array.Copy(particles, into, n);
			return n;
		}

		public void SetParticles(Particle[] from, int size)
		{
			particles = new Particle[size];
			System.Array.Copy(from, particles, size);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize = 1f, maxSize = 1f;
		public float minEmission, maxEmission;
	}

	public sealed class ParticleAnimator : Component
	{
		public Vector3 force;
		public Vector3 rndForce;
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class GUIElement : Behaviour { }

	public sealed class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Texture texture;
	}

	public sealed class GUIText : GUIElement
	{
		public string text;
		public Material material = new Material("GUIText");
	}

	public sealed class TextMesh : Component
	{
		public string text;
	}
}
