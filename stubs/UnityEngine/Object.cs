// Stand-in for the Unity engine (UnityEngine): objects, their hierarchy and components, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return o != null;
		}

		public override bool Equals (object o) {
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		/// <summary>
		/// Destruction here is immediate: OnDestroy runs and the objects read as null at once,
		/// while Unity defers destruction to the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject) {
				((GameObject)obj).DestroyTree ();
			} else if (obj is Component && obj) {
				((Component)obj).DestroyComponent ();
			}
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			return Engine.Live<T> ().ToArray ();
		}

		/// <summary>
		/// Unlike Unity, every field a script declares is copied, private unserialized ones
		/// included, but enabled is not, so a disabled script comes out enabled. Awake runs for
		/// every cloned component, even on inactive children, where Unity waits for activation.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object {
			var map = new Dictionary<Object, Object> ();
			GameObject source = original is Component ? (original as Component).gameObject : original as GameObject;
			GameObject copy = Clone (source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			foreach (var pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields ((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			foreach (Component c in copy.GetComponentsInChildren<Component> (true)) {
				Engine.Awake (c);
			}
			return (T)map [original];
		}

		/// <summary>
		/// Position and rotation are set after Awake has run, whereas Unity applies them before.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject go = Instantiate ((GameObject)original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		static GameObject Clone (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject (source.name);
			go.active = source.active;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.rotation = source.transform.rotation;
			if (parent) {
				go.transform.Attach (parent);
			}
			map [source] = go;
			map [source.transform] = go.transform;
			foreach (Component c in source.components.Skip (1)) {
				var copy = (Component)Activator.CreateInstance (c.GetType (), true);
				go.Attach (copy);
				map [c] = copy;
			}
			foreach (Transform child in source.transform.children) {
				Clone (child.gameObject, go.transform, map);
			}
			return go;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					f.SetValue (to, MapValue (f.GetValue (from), map));
				}
			}
		}

		static object MapValue (object value, Dictionary<Object, Object> map) {
			Object mapped;
			if (value is Object && map.TryGetValue ((Object)value, out mapped)) {
				return mapped;
			}
			if (value is Object[]) {
				var array = (Object[])((Object[])value).Clone ();
				for (int i = 0; i < array.Length; i++) {
					if (array [i] != null && map.TryGetValue (array [i], out mapped)) {
						array [i] = mapped;
					}
				}
				return array;
			}
			return value;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool keep;
		internal bool asset;
		public Transform transform;

		public GameObject () : this ("New Game Object") {
		}

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool inScene {
			get { return !destroyed && !transform.root.gameObject.asset; }
		}

		internal void Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour) {
				Engine.behaviours.Add ((MonoBehaviour)c);
			}
		}

		/// <summary>
		/// Only a flag is flipped: there are no OnEnable or OnDisable calls and no delayed Awake,
		/// unlike Unity.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// Awake runs here even when the object is inactive; Unity defers it until the object is
		/// active.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			Attach (c);
			Engine.Awake (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
			var list = new List<T> ();
			if (includeInactive || activeInHierarchy) {
				list.AddRange (components.OfType<T> ());
				foreach (Transform child in transform.children) {
					list.AddRange (child.gameObject.GetComponentsInChildren<T> (includeInactive));
				}
			}
			return list.ToArray ();
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (go => go.name == name && go.inScene && go.activeInHierarchy);
		}

		/// <summary>
		/// A method that no component has is silently skipped here; Unity logs an error by default.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ()) {
				MethodInfo method = Engine.Method (b.GetType (), methodName);
				if (method != null && b) {
					Engine.Invoke (b, method, value);
				}
			}
		}

		internal void DestroyTree () {
			if (destroyed) {
				return;
			}
			GameObject[] tree = GetComponentsInChildren<Transform> (true).Select (t => t.gameObject).ToArray ();
			if (inScene) {
				foreach (MonoBehaviour b in tree.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToArray ()) {
					MethodInfo method = Engine.Method (b.GetType (), "OnDestroy");
					if (method != null) {
						Engine.Invoke (b, method, null);
					}
				}
			}
			transform.Attach (null);
			foreach (GameObject go in tree) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			Engine.objects.RemoveAll (go => go.destroyed);
			Engine.behaviours.RemoveAll (b => b.destroyed);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> () {
			return gameObject.GetComponentsInChildren<T> ();
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage (methodName, value);
		}

		internal void DestroyComponent () {
			MethodInfo method = Engine.Method (GetType (), "OnDestroy");
			if (method != null && gameObject.inScene) {
				Engine.Invoke ((MonoBehaviour)this, method, null);
			}
			destroyed = true;
			gameObject.components.Remove (this);
			Engine.behaviours.Remove (this as MonoBehaviour);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<System.Collections.IEnumerator> coroutines = new List<System.Collections.IEnumerator> ();

		public void StartCoroutine (System.Collections.IEnumerator routine) {
			if (routine.MoveNext ()) {
				coroutines.Add (routine);
			}
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Vector3 worldScale = lossyScale;
				Attach (value);
				localPosition = value ? value.InverseTransformPoint (worldPosition) : worldPosition;
				localScale = value ? Divide (worldScale, value.lossyScale) : worldScale;
			}
		}

		public Transform root {
			get { return parentTransform ? parentTransform.root : this; }
		}

		public Vector3 position {
			get { return parentTransform ? parentTransform.TransformPoint (localPosition) : localPosition; }
			set { localPosition = parentTransform ? parentTransform.InverseTransformPoint (value) : value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform ? Vector3.Scale (parentTransform.lossyScale, localScale) : localScale; }
		}

		internal void Attach (Transform newParent) {
			if (parentTransform) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent) {
				newParent.children.Add (this);
			}
		}

		public Transform Find (string childName) {
			return children.FirstOrDefault (child => child.gameObject.name == childName);
		}

		/// <summary>
		/// Rotation is ignored here; Unity's TransformPoint also rotates the point.
		/// </summary>
		public Vector3 TransformPoint (Vector3 point) {
			return position + Vector3.Scale (lossyScale, point);
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			return Divide (point - position, lossyScale);
		}

		static Vector3 Divide (Vector3 a, Vector3 b) {
			return new Vector3 (b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}
}
