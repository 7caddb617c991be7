// Stand-in for the Unity engine's player loop: Awake, Start, Update and coroutines a frame, messages by reflection, scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		internal static string levelToLoad;
		public static string loadedLevel;

		internal static MethodInfo Method (Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (!methods.TryGetValue (key, out found)) {
				for (Type t = type; found == null && t != typeof (MonoBehaviour) && t != typeof (Component); t = t.BaseType) {
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				}
				methods [key] = found;
			}
			return found;
		}

		internal static void Invoke (MonoBehaviour target, MethodInfo method, object value) {
			try {
				method.Invoke (target, method.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}

		static void Call (MonoBehaviour target, string name) {
			MethodInfo method = Method (target.GetType (), name);
			if (method != null) {
				Invoke (target, method, null);
			}
		}

		internal static void Awake (Component c) {
			if (c is MonoBehaviour && c.gameObject.inScene) {
				Call ((MonoBehaviour)c, "Awake");
			}
		}

		static bool Running (MonoBehaviour b) {
			return b && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
		}

		internal static IEnumerable<T> Live<T> () where T : Component {
			return objects.Where (go => go.inScene && go.activeInHierarchy).SelectMany (go => go.components.OfType<T> ());
		}

		public static void Step (float deltaTime) {
			Time.deltaTime = deltaTime;
			MonoBehaviour[] frame = behaviours.ToArray ();
			foreach (MonoBehaviour b in frame) {
				if (!b.started && Running (b)) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in frame) {
				if (b.started && Running (b)) {
					Call (b, "Update");
				}
			}
			foreach (MonoBehaviour b in frame) {
				foreach (var routine in b.coroutines.ToArray ()) {
					// In this stub every yield waits exactly one step, whatever value is yielded,
					// and the coroutines of a disabled or inactive behaviour pause and resume
					// later. Unity honours yield instructions such as WaitForSeconds, keeps
					// running a disabled script's coroutines and stops those on a deactivated
					// object.
					if (Running (b) && !routine.MoveNext ()) {
						b.coroutines.Remove (routine);
					}
				}
			}
			if (levelToLoad != null) {
				Load (levelToLoad);
			}
		}

		public static void Load (string level) {
			levelToLoad = null;
			foreach (GameObject go in objects.Where (go => go.transform.parent == null && go.inScene && !go.keep).ToArray ()) {
				Object.Destroy (go);
			}
			loadedLevel = level;
			Application.scenes [level] ();
		}

		public static void Broadcast (string name, object value = null) {
			foreach (GameObject go in objects.Where (go => go.inScene).ToArray ()) {
				go.SendMessage (name, value);
			}
		}

		public static void Reset () {
			foreach (GameObject go in objects.Where (go => go.transform.parent == null).ToArray ()) {
				Object.Destroy (go);
			}
			Resources.assets.Clear ();
			Application.scenes.Clear ();
			Input.touches = new Touch[0];
			AudioListener.volume = 1;
			levelToLoad = null;
		}
	}
}
