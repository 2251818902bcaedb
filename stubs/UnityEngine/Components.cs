// Engine stand-in: the built-in components. Plain: nothing is drawn or heard, no particles are
// simulated; animation clips only keep time, and physics is spheres meeting.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Material() { name = "Default"; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
		public void SetColor(string property, Color c) { colors[property] = c; }
		internal Material Clone() {
			Material m = new Material { name = name, mainTexture = mainTexture };
			foreach (KeyValuePair<string, Color> kv in colors) m.colors[kv.Key] = kv.Value;
			return m;
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	/// <summary>Holds its own materials, as the engine's renderer.material gives the renderer's own copy.</summary>
	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		internal override void Copied() {
			for (int i = 0; i < materials.Length; i++) materials[i] = materials[i].Clone();
		}
	}

	public class TrailRenderer : Renderer {
		public float time;
	}

	public class TextMesh : Component {
		string current = string.Empty;
		public string text {
			get { return current; }
			set {
				if (current == value) return;
				current = value;
				Host.Trace("text", name + " " + value);
			}
		}
	}

	public class Light : Behaviour {
		public float intensity = 1;
		public Color color = Color.white;
	}

	/// <summary>A flag only: no particles are made.</summary>
	public class ParticleEmitter : Component {
		public bool emit = true;
	}

	public class Camera : Behaviour {
		public float fov = 60;
		/// <summary>The first enabled camera tagged MainCamera on a running object.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy) {
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		/// <summary>From the camera's pose through a screen pixel (bottom-left origin).</summary>
		public Ray ScreenPointToRay(Vector3 p) {
			float tan = Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 d = new Vector3((p.x / Screen.width * 2 - 1) * tan * aspect, (p.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public static class RenderSettings {
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
		public static bool fog;
		public static Material skybox = new Material();
		internal static void Reset() {
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
			fog = false;
			skybox = new Material();
		}
	}

	public enum QueueMode { CompleteOthers }

	public class AnimationState {
		public string name;
		public float length = 1;
		public float speed = 1;
		public float time;
		internal bool playing;
	}

	/// <summary>Clips by name with their lengths; a playing clip's time moves by its speed.</summary>
	public class Animation : Behaviour {
		List<AnimationState> states = new List<AnimationState>();
		List<string> queued = new List<string>();

		/// <summary>Host side: gives the object a clip.</summary>
		public AnimationState AddClip(string name, float length = 1) {
			AnimationState s = new AnimationState { name = name, length = length };
			states.Add(s);
			return s;
		}

		public AnimationState this[string name] {
			get {
				foreach (AnimationState s in states) if (s.name == name) return s;
				return null;
			}
		}

		/// <summary>Plays the clip in place of the others; one already playing goes on.</summary>
		public void CrossFade(string name) {
			AnimationState target = this[name];
			if (target == null) {
				Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
				return;
			}
			foreach (AnimationState s in states) if (s != target) { s.playing = false; s.time = 0; }
			queued.Clear();
			if (target.playing) return;
			target.playing = true;
			target.time = 0;
			Host.Trace("anim", this.name + " " + name);
		}

		/// <summary>Starts the clip once the ones playing now have ended.</summary>
		public void CrossFadeQueued(string name, float fadeLength, QueueMode mode) { queued.Add(name); }

		public void Stop() {
			foreach (AnimationState s in states) { s.playing = false; s.time = 0; }
		}

		public bool isPlaying => states.Exists(s => s.playing);

		internal void Advance(float dt) {
			foreach (AnimationState s in states) {
				if (!s.playing) continue;
				s.time += s.speed * dt;
				if (s.speed > 0 && s.time >= s.length) { s.playing = false; s.time = 0; }
			}
			if (queued.Count > 0 && !isPlaying) {
				string next = queued[0];
				queued.RemoveAt(0);
				CrossFade(next);
			}
		}

		internal override void Copied() {
			List<AnimationState> mine = new List<AnimationState>();
			foreach (AnimationState s in states) mine.Add(new AnimationState { name = s.name, length = s.length, speed = s.speed });
			states = mine;
			queued = new List<string>();
		}
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length = 1) { this.name = name; this.length = length; }
	}

	/// <summary>Plays nothing; isPlaying holds until the clip's length has passed unless it loops.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		double started;
		public void Play() {
			if (clip == null) return;
			playing = true;
			started = Engine.now;
			Host.Trace("sound", name + " " + clip.name);
		}
		public void Stop() { playing = false; }
		public bool isPlaying => playing && (loop || Engine.now - started < clip.length - 1e-6);
		internal override void Copied() { playing = false; }
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	/// <summary>Radius times the largest world scale axis, centred on the object.</summary>
	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal float worldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public enum ForceMode { Impulse }

	/// <summary>Moves by its velocity each fixed step; no gravity.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		/// <summary>An impulse: force over mass added to the velocity.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force / mass; }
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public ContactPoint[] contacts;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class Physics {
		/// <summary>The stand-in has no level geometry: rays meet the ground plane y = 0.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = default(RaycastHit);
			if (Mathf.Abs(ray.direction.y) < 1e-6f) return false;
			float t = -ray.origin.y / ray.direction.y;
			if (t < 0) return false;
			hit.point = ray.origin + ray.direction * t;
			return true;
		}

		static Rigidbody Body(Transform t) {
			for (; t != null; t = t.parent) if (t.gameObject.GetComponent<Rigidbody>() != null) return t.gameObject.GetComponent<Rigidbody>();
			return null;
		}

		/// <summary>
		/// One fixed step: bodies move, then each pair that starts to overlap, with a body on either
		/// side (not one body with itself), sends OnCollisionEnter to both sides once until they part.
		/// </summary>
		internal static void Step(HashSet<(Collider, Collider)> touching) {
			List<SphereCollider> all = new List<SphereCollider>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null) go.transform.position += body.velocity * Time.fixedDeltaTime;
				SphereCollider c = go.GetComponent<SphereCollider>();
				if (c != null && c.enabled) all.Add(c);
			}
			List<(SphereCollider, SphereCollider)> enter = new List<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					SphereCollider a = all[i], b = all[j];
					Rigidbody ba = Body(a.transform), bb = Body(b.transform);
					bool overlap = (ba != null || bb != null) && ba != bb &&
						Vector3.Distance(a.transform.position, b.transform.position) < a.worldRadius + b.worldRadius;
					if (!overlap) touching.Remove((a, b));
					else if (touching.Add((a, b))) enter.Add((a, b));
				}
			touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed || !all.Contains((SphereCollider)p.Item1) || !all.Contains((SphereCollider)p.Item2));
			foreach ((SphereCollider a, SphereCollider b) in enter) {
				if (a.destroyed || b.destroyed) continue;
				Host.Trace("hit", a.name + " " + b.name);
				Vector3 pa = a.transform.position, pb = b.transform.position;
				float ra = a.worldRadius, rb = b.worldRadius;
				Vector3 point = ra + rb > 0 ? pa + (pb - pa) * (ra / (ra + rb)) : pa;
				a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b, contacts = new[] { new ContactPoint { point = point, normal = (pa - pb).normalized } } });
				b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a, contacts = new[] { new ContactPoint { point = point, normal = (pb - pa).normalized } } });
			}
		}
	}
}
