// Engine stand-in: objects, components, scripts and transforms. Messages, waking, destroying and
// the frame loop live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's core object, component and transform classes. It keeps the hierarchy, the
	/// component lists and the active flags itself, and hands copying, destroying, adding
	/// components, activation changes and coroutines to Engine.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type[] types;
		public RequireComponent(Type a) { types = new[] { a }; }
		public RequireComponent(Type a, Type b, Type c) { types = new[] { a, b, c }; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	/// <summary>Base of everything the engine owns; a destroyed object equals null.</summary>
	public class Object {
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o == null);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives the bare name, unlike Unity, whose ToString appends the type in parentheses, as in
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Engine.Instantiate(original);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Engine.Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		/// <summary>Destroys at the end of this frame, or once t seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0) => Engine.DestroyLater(obj, t);
		/// <summary>Keeps the object's root across level loads.</summary>
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool kept, prefab;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
		/// defined is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		/// <summary>This object's own flag; it runs only while every ancestor is active too.</summary>
		public bool active {
			get { return activeSelf; }
			set { activeSelf = value; Engine.Refresh(this); }
		}
		public void SetActiveRecursively(bool state) {
			SetFlag(this, state);
			Engine.Refresh(this);
		}
		static void SetFlag(GameObject go, bool state) {
			go.activeSelf = state;
			foreach (Transform c in go.transform.children) SetFlag(c.gameObject, state);
		}
		internal bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (!t.gameObject.activeSelf) return false;
					if (t.parent == null && t.gameObject.prefab) return false;
				}
				return !destroyed;
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Engine.AddComponent(this, type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		/// <summary>
		/// Children are searched whether they are active or not, unlike Unity, which skips inactive
		/// objects when includeInactive is not given.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> list = new List<T>(GetComponents<T>());
			foreach (Transform c in transform.children) list.AddRange(c.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Light light => GetComponent<Light>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public Camera camera => GetComponent<Camera>();

		/// <summary>Calls the named method on every script of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed) Engine.Send(m, methodName, value);
		}

		/// <summary>The first running object of that name.</summary>
		public static GameObject Find(string name) {
			// The whole name is compared, unlike Unity, which reads a name containing '/' as a
			// path through the hierarchy.
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public Light light => gameObject.light;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;
		public Camera camera => gameObject.camera;
		/// <summary>Called on the copy after Instantiate copied its fields.</summary>
		internal virtual void Copied() { }
	}

	public class Behaviour : Component {
		internal bool enabledFlag = true;
		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour m) Engine.Refresh(m);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;
		internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();

		/// <summary>Runs the routine up to its first yield now, the rest on later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
		public void StopAllCoroutines() {
			foreach (Engine.Routine r in routines) r.stopped = true;
			routines.Clear();
		}
	}

	public sealed class Transform : Component, IEnumerable {
		internal Vector3 localPos, localScl = Vector3.one;
		internal Quaternion localRot = Quaternion.identity;
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parentT; }
			set {
				if (parentT == value) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				parentT?.children.Add(this);
				position = p;
				rotation = r;
				if (parentT != null) {
					Vector3 ps = parentT.lossyScale;
					localScl = new Vector3(ps.x != 0 ? s.x / ps.x : s.x, ps.y != 0 ? s.y / ps.y : s.y, ps.z != 0 ? s.z / ps.z : s.z);
				} else localScl = s;
				Engine.Refresh(gameObject);
			}
		}
		internal void SetParentRaw(Transform p) {
			parentT?.children.Remove(this);
			parentT = p;
			parentT?.children.Add(this);
		}
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public bool IsChildOf(Transform t) {
			for (Transform c = this; c != null; c = c.parentT) if (c == t) return true;
			return false;
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localRot * Vector3.Scale(localScl, p) + localPos;
			return parentT == null ? local : parentT.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = (parentT == null ? p : parentT.InverseTransformPoint(p)) - localPos;
			local = Quaternion.Inverse(localRot) * local;
			return new Vector3(localScl.x != 0 ? local.x / localScl.x : 0, localScl.y != 0 ? local.y / localScl.y : 0, localScl.z != 0 ? local.z / localScl.z : 0);
		}

		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		public void LookAt(Transform target) => LookAt(target.position);
		/// <summary>Turns in local space.</summary>
		public void Rotate(float x, float y, float z) => localRot = localRot * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 euler) => Rotate(euler.x, euler.y, euler.z);
	}
}
