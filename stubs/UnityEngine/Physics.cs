// A stand-in for the Unity engine, written from this project's calls: not the engine.
// Spheres and boxes (boxes kept upright), rigidbodies that move by their velocity, trigger
// messages when a pair starts to overlap, raycasts; a perspective camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		static int made;
		[NonSerialized] internal int id = ++made;
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal bool Live { get { return enabled && !destroyed && gameObject.InScene && gameObject.activeInHierarchy; } }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		// The nearest point of this shape to p (p itself when inside).
		internal virtual Vector3 Closest(Vector3 p) { return WorldCenter; }
		// Distance along the ray to where it enters the shape, or -1.
		internal virtual float Enter(Vector3 origin, Vector3 dir) { return -1f; }
		internal bool Overlaps(Collider other)
		{
			if (this is BoxCollider && other is SphereCollider) return other.Overlaps(this);
			Vector3 p = other.Closest(WorldCenter);
			return (Closest(p) - p).sqrMagnitude < 1e-6f;
		}
	}

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;

		float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 c = WorldCenter;
			Vector3 d = p - c;
			float r = WorldRadius;
			return d.sqrMagnitude <= r * r ? p : c + d.normalized * r;
		}

		internal override float Enter(Vector3 origin, Vector3 dir)
		{
			Vector3 oc = origin - WorldCenter;
			float r = WorldRadius;
			float b = Vector3.Dot(oc, dir);
			float c = oc.sqrMagnitude - r * r;
			// A ray that starts inside the sphere hits it at distance 0, unlike Unity, whose
			// raycasts miss colliders that contain their origin.
			if (c <= 0f) return 0f;
			float disc = b * b - c;
			if (disc < 0f || b > 0f) return -1f;
			return -b - (float)Math.Sqrt(disc);
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		void Bounds(out Vector3 min, out Vector3 max)
		{
			// Bounds ignore the transform's rotation, so every box stays aligned with the world
			// axes, unlike Unity, where a BoxCollider turns with its object.
			Vector3 c = WorldCenter, s = transform.lossyScale;
			Vector3 h = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
			min = c - h;
			max = c + h;
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 min, max;
			Bounds(out min, out max);
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		internal override float Enter(Vector3 origin, Vector3 dir)
		{
			Vector3 min, max;
			Bounds(out min, out max);
			float near = 0f, far = float.MaxValue;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return -1f;
			}
			return near;
		}
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Physics
	{
		static HashSet<long> touching = new HashSet<long>();

		internal static void Reset() { touching.Clear(); }

		static List<Collider> Live()
		{
			List<Collider> live = new List<Collider>();
			foreach (GameObject go in GameObject.Active())
				foreach (Collider c in go.GetComponents<Collider>())
					if (c.enabled) live.Add(c);
			return live;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in GameObject.Active())
			{
				Rigidbody r = go.GetComponent<Rigidbody>();
				// Velocity alone moves a body, with no gravity or collision response, unlike
				// Unity, where rigidbodies fall under gravity by default.
				if (r != null) go.transform.position = go.transform.position + r.velocity * dt;
			}
			List<Collider> live = Live();
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					// Pairs of two solid colliders are skipped, so they pass through each other,
					// unlike in Unity.
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody ra = a.Body, rb = b.Body;
					if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
					if (!a.Overlaps(b)) continue;
					long key = Math.Min(a.id, b.id) * 1000000007L + Math.Max(a.id, b.id);
					now.Add(key);
					if (!touching.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			touching = now;
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				Notify(pair.Key, pair.Value);
				Notify(pair.Value, pair.Key);
			}
		}

		static void Notify(Collider self, Collider other)
		{
			if (!self.Live || !other.Live) return;
			foreach (MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour>())
				Engine.Send(b, "OnTriggerEnter", other);
		}

		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Enter(origin, dir);
				if (t >= 0f && t <= distance)
					hits.Add(new RaycastHit { collider = c, distance = t, point = origin + dir * t });
			}
			// Hits come nearest first, while Unity leaves the order of RaycastAll results
			// undefined.
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.MaxValue);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			List<RaycastHit> hits = Cast(origin, direction, distance, DefaultRaycastLayers);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			return Cast(origin, direction, distance, layerMask).ToArray();
		}
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = Screen.height / 2f, w = Screen.width / 2f;
			Vector3 local = new Vector3((p.x - w) / w * Tan * Aspect * p.z, (p.y - h) / h * Tan * p.z, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = Screen.height / 2f, w = Screen.width / 2f;
			if (Math.Abs(l.z) < 1e-6f) return new Vector3(w, h, 0f);
			return new Vector3(w + l.x / (l.z * Tan * Aspect) * w, h + l.y / (l.z * Tan) * h, l.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			// The ray starts at the camera's position, unlike Unity, where it starts on the near
			// clip plane.
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - transform.position);
		}
	}
}
