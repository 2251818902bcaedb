// Stand-in for the iTween tweening library: only the calls the game's scripts make
// (MoveTo, ColorTo, ScaleTo, RotateTo, ShakePosition, ShakeRotation, PunchScale, Stop, Hash).
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One tween, a component on the object it animates. It waits out its delay, then reads its start
/// value, ends any other running tween of the same kind on the object, and runs on Time.deltaTime.
/// When done it destroys itself. Default time 1 s, default ease easeOutExpo, world space unless
/// "islocal". Paths are followed at constant speed (progress proportional to distance).
/// </summary>
public class iTween : MonoBehaviour {
	public enum EaseType {
		linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, easeOutBounce, easeOutElastic
	}

	public enum LoopType {
		none, loop
	}

	enum Kind {
		move, color, scale, rotate, shakePosition, shakeRotation, punchScale
	}

	const EaseType defaultEase = EaseType.easeOutExpo;

	Kind kind;
	Hashtable args;
	float duration = 1f;
	float delay;
	float elapsed;
	EaseType ease = defaultEase;
	LoopType loop = LoopType.none;
	bool isLocal;
	bool started;
	bool stopped;

	// Vector start and end (position, scale, euler angles), or shake/punch amount in vEnd.
	Vector3 vStart, vEnd, vDelta;
	Quaternion qStart;
	Vector3 lastOffset;

	// Path, with the start position first when it is not the first node.
	Vector3[] points;
	float[] lengths;

	// ColorTo: one material per renderer, with its start and end colors.
	List<Material> materials;
	List<Color> colorStart, colorEnd;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] != null) {
				h[args[i]] = args[i + 1];
			}
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.move);
	}

	public static void ColorTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.color);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.scale);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.rotate);
	}

	public static void ShakePosition(GameObject target, Hashtable args) {
		Launch(target, args, Kind.shakePosition);
	}

	public static void ShakeRotation(GameObject target, Hashtable args) {
		Launch(target, args, Kind.shakeRotation);
	}

	public static void PunchScale(GameObject target, Hashtable args) {
		Launch(target, args, Kind.punchScale);
	}

	/// <summary>
	/// Ends and removes every tween on the object, waiting or running. A shake or punch puts the
	/// object back to its start value.
	/// </summary>
	public static void Stop(GameObject target) {
		if (target == null) {
			return;
		}
		foreach (iTween t in target.GetComponents<iTween>()) {
			if (t != null) {
				t.Kill();
			}
		}
	}

	static void Launch(GameObject target, Hashtable args, Kind kind) {
		if (target == null) {
			return;
		}
		iTween t = target.AddComponent<iTween>();
		t.Configure(kind, args);
		if (t.delay <= 0f) {
			t.Begin();
		}
	}

	void Configure(Kind k, Hashtable source) {
		kind = k;
		args = new Hashtable();
		if (source != null) {
			foreach (DictionaryEntry e in source) {
				if (e.Key != null) {
					args[e.Key.ToString().ToLowerInvariant()] = e.Value;
				}
			}
		}
		if (args.ContainsKey("time")) {
			duration = Mathf.Max(0f, ToFloat(args["time"]));
		}
		if (args.ContainsKey("delay")) {
			delay = ToFloat(args["delay"]);
		}
		if (args.ContainsKey("easetype")) {
			ease = ToEnum<EaseType>(args["easetype"], defaultEase);
		}
		if (args.ContainsKey("looptype")) {
			loop = ToEnum<LoopType>(args["looptype"], LoopType.none);
		}
		if (args.ContainsKey("islocal")) {
			isLocal = System.Convert.ToBoolean(args["islocal"]);
		}
	}

	void Update() {
		if (stopped) {
			return;
		}
		float dt = Time.deltaTime;
		if (!started) {
			delay -= dt;
			if (delay > 0f) {
				return;
			}
			// The part of this frame past the end of the delay already counts.
			dt = -delay;
			Begin();
			if (stopped) {
				return;
			}
		}
		Advance(dt);
	}

	void Begin() {
		started = true;
		foreach (iTween t in gameObject.GetComponents<iTween>()) {
			if (t != null && t != this && t.kind == kind && t.started && !t.stopped) {
				t.Kill();
			}
		}
		ReadStart();
		if (stopped) {
			return;
		}
		if (duration <= 0f) {
			Apply(1f, true);
			Finish();
		}
	}

	void Advance(float dt) {
		elapsed += dt;
		if (loop == LoopType.none) {
			if (elapsed >= duration) {
				Apply(1f, true);
				Finish();
				return;
			}
			Apply(elapsed / duration, false);
			return;
		}
		while (elapsed >= duration) {
			elapsed -= duration;
		}
		Apply(elapsed / duration, false);
	}

	void Finish() {
		stopped = true;
		Destroy(this);
	}

	/// <summary>
	/// Ends this tween now; shakes and punches go back to their start value first.
	/// </summary>
	void Kill() {
		if (stopped) {
			return;
		}
		if (started && (kind == Kind.shakePosition || kind == Kind.shakeRotation || kind == Kind.punchScale)) {
			Apply(1f, true);
		}
		Finish();
	}

	void ReadStart() {
		Transform tr = transform;
		switch (kind) {
		case Kind.move:
			vStart = isLocal ? tr.localPosition : tr.position;
			if (args.ContainsKey("path")) {
				BuildPath(args["path"] as Vector3[]);
				return;
			}
			vEnd = ReadTarget("position", vStart);
			break;
		case Kind.scale:
			vStart = tr.localScale;
			vEnd = ReadTarget("scale", vStart);
			break;
		case Kind.rotate:
			vStart = isLocal ? tr.localEulerAngles : tr.eulerAngles;
			vEnd = ReadTarget("rotation", vStart);
			vDelta = new Vector3(Mathf.DeltaAngle(vStart.x, vEnd.x), Mathf.DeltaAngle(vStart.y, vEnd.y), Mathf.DeltaAngle(vStart.z, vEnd.z));
			break;
		case Kind.shakePosition:
			vStart = isLocal ? tr.localPosition : tr.position;
			vEnd = (Vector3)args["amount"];
			lastOffset = Vector3.zero;
			break;
		case Kind.shakeRotation:
			qStart = isLocal ? tr.localRotation : tr.rotation;
			vEnd = (Vector3)args["amount"];
			break;
		case Kind.punchScale:
			vStart = tr.localScale;
			vEnd = (Vector3)args["amount"];
			break;
		case Kind.color:
			ReadColors();
			break;
		}
	}

	Vector3 ReadTarget(string key, Vector3 current) {
		Vector3 v = current;
		if (args.ContainsKey(key)) {
			v = (Vector3)args[key];
		}
		if (args.ContainsKey("x")) {
			v.x = ToFloat(args["x"]);
		}
		if (args.ContainsKey("y")) {
			v.y = ToFloat(args["y"]);
		}
		if (args.ContainsKey("z")) {
			v.z = ToFloat(args["z"]);
		}
		return v;
	}

	void BuildPath(Vector3[] nodes) {
		if (nodes == null || nodes.Length == 0) {
			Finish();
			return;
		}
		List<Vector3> pts = new List<Vector3>();
		if (Vector3.Distance(vStart, nodes[0]) > 0.0001f) {
			pts.Add(vStart);
		}
		pts.AddRange(nodes);
		points = pts.ToArray();
		lengths = new float[points.Length];
		for (int i = 1; i < points.Length; i++) {
			lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		}
	}

	Vector3 PathPoint(float e) {
		int last = points.Length - 1;
		float total = lengths[last];
		if (last == 0 || total <= 0f) {
			return points[last];
		}
		float d = e * total;
		for (int i = 0; i < last; i++) {
			if (d <= lengths[i + 1] || i == last - 1) {
				float seg = lengths[i + 1] - lengths[i];
				float t = seg > 0f ? (d - lengths[i]) / seg : 1f;
				return points[i] + (points[i + 1] - points[i]) * t;
			}
		}
		return points[last];
	}

	void ReadColors() {
		materials = new List<Material>();
		colorStart = new List<Color>();
		colorEnd = new List<Color>();
		bool hasColor = args.ContainsKey("color") && args["color"] is Color;
		bool hasAlpha = args.ContainsKey("a");
		foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>()) {
			if (r == null) {
				continue;
			}
			Material m = r.material;
			if (m == null) {
				continue;
			}
			Color from = m.color;
			Color to = hasColor ? (Color)args["color"] : from;
			if (hasAlpha) {
				to.a = ToFloat(args["a"]);
			}
			materials.Add(m);
			colorStart.Add(from);
			colorEnd.Add(to);
		}
	}

	/// <summary>
	/// Puts the object at progress p (0..1). Final is the end: the end value, or the start value
	/// for a shake or punch.
	/// </summary>
	void Apply(float p, bool final) {
		Transform tr = transform;
		float e = final ? 1f : Ease(ease, p);
		switch (kind) {
		case Kind.move: {
			Vector3 v = points != null ? PathPoint(e) : vStart + (vEnd - vStart) * e;
			SetPosition(tr, v);
			break;
		}
		case Kind.scale:
			tr.localScale = vStart + (vEnd - vStart) * e;
			break;
		case Kind.rotate: {
			Vector3 v = vStart + vDelta * e;
			if (isLocal) {
				tr.localEulerAngles = v;
			} else {
				tr.eulerAngles = v;
			}
			break;
		}
		case Kind.color:
			for (int i = 0; i < materials.Count; i++) {
				if (materials[i] == null) {
					continue;
				}
				Color a = colorStart[i];
				Color b = colorEnd[i];
				materials[i].color = new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e,
					a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
			}
			break;
		case Kind.shakePosition: {
			// Follows any other motion of the object made since the last frame.
			Vector3 current = isLocal ? tr.localPosition : tr.position;
			Vector3 drift = current - (vStart + lastOffset);
			if (drift.magnitude > 0.0001f) {
				vStart += drift;
			}
			lastOffset = final ? Vector3.zero : RandomOffset(vEnd) * (1f - p);
			SetPosition(tr, vStart + lastOffset);
			break;
		}
		case Kind.shakeRotation: {
			Quaternion q = final ? qStart : qStart * Quaternion.Euler(RandomOffset(vEnd) * (1f - p));
			if (isLocal) {
				tr.localRotation = q;
			} else {
				tr.rotation = q;
			}
			break;
		}
		case Kind.punchScale:
			tr.localScale = final ? vStart : vStart + vEnd * (Mathf.Sin(p * Mathf.PI * 6f) * (1f - p));
			break;
		}
	}

	void SetPosition(Transform tr, Vector3 v) {
		if (isLocal) {
			tr.localPosition = v;
		} else {
			tr.position = v;
		}
	}

	static Vector3 RandomOffset(Vector3 amount) {
		return new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y),
			Random.Range(-amount.z, amount.z));
	}

	static float Ease(EaseType type, float t) {
		switch (type) {
		case EaseType.linear:
			return t;
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutQuad:
			return t * (2f - t);
		case EaseType.easeInOutQuad:
			if (t < 0.5f) {
				return 2f * t * t;
			}
			t = 2f - 2f * t;
			return 1f - t * t * 0.5f;
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeOutBounce:
			return Bounce(t);
		case EaseType.easeOutElastic:
			if (t <= 0f) {
				return 0f;
			}
			if (t >= 1f) {
				return 1f;
			}
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
		}
		return t;
	}

	static float Bounce(float t) {
		const float n = 7.5625f;
		const float d = 2.75f;
		if (t < 1f / d) {
			return n * t * t;
		}
		if (t < 2f / d) {
			t -= 1.5f / d;
			return n * t * t + 0.75f;
		}
		if (t < 2.5f / d) {
			t -= 2.25f / d;
			return n * t * t + 0.9375f;
		}
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}

	static float ToFloat(object o) {
		if (o == null) {
			return 0f;
		}
		return System.Convert.ToSingle(o);
	}

	static T ToEnum<T>(object o, T fallback) where T : struct {
		if (o is T) {
			return (T)o;
		}
		return fallback;
	}
}
