// Engine stand-in: the frame loop behind Host. Messages found by name, waking (deferred while a
// level is built), coroutines, destroying, Instantiate's copies, level loads and physics-lite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal sealed class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal object wait;
			internal double until;
			internal bool stopped;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static readonly List<Event> guiEvents = new List<Event>();
		internal static int building;
		static readonly List<MonoBehaviour> built = new List<MonoBehaviour>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;
		internal static double now;

		internal static bool Running(MonoBehaviour m) => !m.destroyed && m.gameObject.activeInHierarchy;

		static MethodInfo Find(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { found = mi; break; }
				if (found != null) break;
			}
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a message if the script has it; an exception is logged, as the engine does.</summary>
		internal static object Send(MonoBehaviour m, string name, object arg = null) {
			MethodInfo mi = Find(m.GetType(), name);
			if (mi == null) return null;
			try {
				return mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + m.GetType().Name + "." + name);
				return null;
			}
		}

		internal static Component AddComponent(GameObject go, Type type) {
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in rc.types)
					if (go.GetComponent(t) == null) AddComponent(go, t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour m) {
				scripts.Add(m);
				Wake(m);
			}
			return c;
		}

		/// <summary>Awake now, or when the level being built is done.</summary>
		static void Wake(MonoBehaviour m) {
			if (building > 0) built.Add(m);
			else Refresh(m);
		}

		internal static void Refresh(GameObject go) {
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m) Refresh(m);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		/// <summary>Brings a script's Awake, OnEnable and OnDisable in line with its object and flag.</summary>
		internal static void Refresh(MonoBehaviour m) {
			if (m.destroyed || (building > 0 && !m.awoken)) return;
			bool running = m.gameObject.activeInHierarchy;
			if (running && !m.awoken) {
				m.awoken = true;
				Send(m, "Awake");
			}
			if (!m.awoken || m.destroyed) return;
			bool live = running && m.enabled;
			if (live && !m.live) {
				m.live = true;
				Send(m, "OnEnable");
			} else if (!live && m.live) {
				m.live = false;
				Send(m, "OnDisable");
			}
			if (!running) m.StopAllCoroutines();
		}

		internal static void Build(Action builder) {
			building++;
			try {
				builder();
			} finally {
				building--;
			}
			if (building > 0) return;
			MonoBehaviour[] wake = built.ToArray();
			built.Clear();
			foreach (MonoBehaviour m in wake) Refresh(m);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			owner.routines.Add(r);
			Step(r);
			// This Coroutine is not tied to the routine. Ready treats any yielded value other than
			// WaitForSeconds or AsyncOperation as a one-frame wait, so a script that yields a
			// started coroutine resumes on the next frame instead of waiting for it to finish, as
			// it would in Unity.
			return new Coroutine();
		}

		static bool Ready(Routine r) {
			switch (r.wait) {
				case WaitForSeconds _: return now >= r.until - 1e-6;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		static void Step(Routine r) {
			bool more;
			try {
				more = r.body.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in " + r.owner.GetType().Name + " coroutine");
				more = false;
			}
			if (!more || r.stopped) {
				r.owner.routines.Remove(r);
				return;
			}
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds w) r.until = now + w.seconds;
		}

		internal static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<(Component from, Component to)> pairs = new List<(Component, Component)>();
			GameObject copy = CopyObject(source, null, map, pairs);
			copy.name = source.name + "(Clone)";
			foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
			foreach ((Component from, Component to) in pairs) to.Copied();
			foreach ((Component _, Component to) in pairs) if (to is MonoBehaviour m) { scripts.Add(m); Wake(m); }
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
			GameObject go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			if (parent != null) { t.SetParentRaw(parent); }
			t.localPos = source.transform.localPos;
			t.localRot = source.transform.localRot;
			t.localScl = source.transform.localScl;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in source.transform.children) CopyObject(child.gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				// Private fields marked SerializeField keep the copy's own initial values here,
				// though Unity copies them.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Scripts copy what the engine would serialize: their public fields.
					if (!engineType && !f.IsPublic) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
		}

		/// <summary>
		/// Only engine objects and arrays are rewritten, so a List, Dictionary or other class
		/// instance held in a field ends up shared by the original and the copy. Unity instead
		/// gives the copy its own serialized lists and Serializable objects and leaves other types
		/// at their initial values.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (value is Array a && !a.GetType().GetElementType().IsValueType) {
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			if (value is Array v) return v.Clone();
			return value;
		}

		internal static void DestroyLater(Object obj, float t) {
			if (obj is null || obj.destroyed) return;
			doomed.Add((obj, now + t));
		}

		/// <summary>OnDisable and OnDestroy for each woken script, then gone.</summary>
		internal static void DestroyNow(Object obj) {
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.transform.SetParentRaw(null);
				go.destroyed = true;
				go.transform.destroyed = true;
				objects.Remove(go);
			} else if (obj is Transform tr) {
				DestroyNow(tr.gameObject);
			} else if (obj is Component c) {
				if (c is MonoBehaviour m) {
					if (m.live) { m.live = false; Send(m, "OnDisable"); }
					if (m.awoken) Send(m, "OnDestroy");
					m.StopAllCoroutines();
					scripts.Remove(m);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else obj.destroyed = true;
		}

		static IEnumerable<MonoBehaviour> Live() {
			foreach (MonoBehaviour m in scripts.ToArray())
				if (m.live && !m.destroyed) yield return m;
		}

		static void Call(string message) {
			foreach (MonoBehaviour m in Live()) if (m.started) Send(m, message);
		}

		/// <summary>
		/// Exactly one FixedUpdate and one physics step run per frame, whatever dt is, and
		/// Time.deltaTime reads fixedDeltaTime during them. Unity instead runs as many fixed steps
		/// as the elapsed time calls for, which can be none or several.
		/// </summary>
		internal static void Frame(float dt) {
			now += dt;
			Time.delta = dt;
			foreach (MonoBehaviour m in Live()) {
				if (m.started) continue;
				m.started = true;
				if (Send(m, "Start") is IEnumerator routine) StartRoutine(m, routine);
			}
			Time.delta = Time.fixedDeltaTime;
			Call("FixedUpdate");
			Physics.Step(touching);
			Time.delta = dt;
			Call("Update");
			foreach (MonoBehaviour m in scripts.ToArray()) {
				if (m.destroyed || !Running(m)) continue;
				foreach (Routine r in m.routines.ToArray())
					if (!r.stopped && Ready(r)) Step(r);
			}
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) go.GetComponent<Animation>()?.Advance(dt);
			Call("LateUpdate");
			guiEvents.Add(new Event { type = EventType.Repaint, mousePosition = new Vector2(Input.mouse.x, Screen.height - Input.mouse.y) });
			// OnGUI sees only the queued clicks and then one Repaint, each once; unlike Unity, no
			// Layout event comes before them.
			foreach (Event e in guiEvents.ToArray()) {
				Event.current = e;
				GUI.enabled = true;
				Call("OnGUI");
			}
			guiEvents.Clear();
			Event.current = null;
			foreach ((Object obj, double at) in doomed.ToArray()) {
				if (at > now + 1e-6) continue;
				doomed.Remove((obj, at));
				DestroyNow(obj);
			}
			Input.EndFrame();
			if (pendingLevel != null) LoadNow();
		}

		static void LoadNow() {
			string level = pendingLevel;
			AsyncOperation op = pendingOperation;
			pendingLevel = null;
			pendingOperation = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
			touching.Clear();
			Application.loadedLevelName = level;
			Host.Trace("level", level);
			Build(Host.levels[level]);
			if (op != null) op.isDone = true;
		}

		internal static void Clear() {
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			scripts.Clear();
			doomed.Clear();
			touching.Clear();
			guiEvents.Clear();
			built.Clear();
			building = 0;
			pendingLevel = null;
			pendingOperation = null;
			now = 0;
		}
	}
}
