// Stand-in for the Unity engine's services: application and resources, screen, input, camera, physics, rendering, audio, animation, JSON, logging, and Social (sign-in: never signed in).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
	public static class Application {
		public static string persistentDataPath = ".";
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		public static void LoadLevel (string name) {
			Engine.levelToLoad = name;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}
	}

	public static class Resources {
		public static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static void Add (string path, Object asset) {
			assets [path] = asset;
			if (asset is GameObject) {
				((GameObject)asset).asset = true;
			}
		}

		public static Object Load (string path) {
			Object asset;
			return assets.TryGetValue (path, out asset) ? asset : null;
		}

		public static T Load<T> (string path) where T : Object {
			Object asset = Load (path);
			return asset is GameObject && typeof (Component).IsAssignableFrom (typeof (T)) ? ((GameObject)asset).GetComponent<T> () : asset as T;
		}
	}

	public static class Screen {
		public static int width = 720;
		public static int height = 1280;
	}

	public static class Time {
		public static float deltaTime;
	}

	public enum TouchPhase {
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public Color backgroundColor;

		public static Camera main {
			// Unlike Unity, which returns the first enabled camera tagged MainCamera, this stub
			// returns the first live Camera whatever its tag.
			get { return Engine.Live<Camera> ().FirstOrDefault (); }
		}

		Vector3 view {
			get { return new Vector3 (orthographicSize * 2 * Screen.width / Screen.height, orthographicSize * 2, 1); }
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 d = p - transform.position;
			return new Vector3 ((d.x / view.x + 0.5f) * Screen.width, (d.y / view.y + 0.5f) * Screen.height, d.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			return transform.position + new Vector3 ((p.x / Screen.width - 0.5f) * view.x, (p.y / Screen.height - 0.5f) * view.y, p.z);
		}

		public Ray ScreenPointToRay (Vector3 p) {
			return new Ray (ScreenToWorldPoint (p), Vector3.forward);
		}
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class BoxCollider2D : Collider {
		public Vector2 size = Vector2.one;

		public Bounds bounds {
			get { return new Bounds (transform.position, Vector3.Scale (new Vector3 (size.x, size.y), transform.lossyScale)); }
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit ();
			foreach (BoxCollider box in Engine.Live<BoxCollider> ()) {
				Vector3 extents = Vector3.Scale (box.size, box.transform.lossyScale) / 2;
				Vector3 d = ray.origin - box.transform.position;
				// Unlike Unity, which traces the ray through 3D space against every kind of
				// collider, this stub tests only whether the ray origin's x and y fall inside a
				// BoxCollider's scaled extents, ignoring the ray's direction and depth.
				if (Math.Abs (d.x) <= Math.Abs (extents.x) && Math.Abs (d.y) <= Math.Abs (extents.y)) {
					hit.collider = box;
					return true;
				}
			}
			return false;
		}
	}

	public class Sprite : Object {
		public Vector2 size = Vector2.one;
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material sharedMaterial;

		public Material material {
			get { return sharedMaterial ?? (sharedMaterial = new Material ()); }
		}

		public virtual Bounds bounds {
			get { return new Bounds (transform.position, Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public string sortingLayerName;

		public override Bounds bounds {
			get { return new Bounds (transform.position, sprite ? Vector3.Scale (sprite.size, transform.lossyScale) : Vector3.zero); }
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public bool playOnAwake = true;
		public AudioClip clip;
		public List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip) {
			// Unity plays the clip as sound, while this stub only appends it to played.
			played.Add (clip);
		}

		public void Play () {
			played.Add (clip);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class Animator : MonoBehaviour {
		public string eventParameter;
		public string eventFunction;
		public float clipLength;
		Dictionary<string, bool> parameters;
		float eventTime = -1;

		public void SetBool (string name, bool value) {
			(parameters ?? (parameters = new Dictionary<string, bool> ())) [name] = value;
			if (value && name == eventParameter) {
				eventTime = clipLength;
			}
		}

		void Update () {
			if (eventTime >= 0) {
				eventTime -= Time.deltaTime;
				if (eventTime < 0) {
					SendMessage (eventFunction);
				}
			}
		}
	}

	public class Canvas : Component {
	}

	public class RectTransform : Component {
		public Rect rect;
	}

	public static class JsonUtility {
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson (object obj) {
			// Unity's JsonUtility ignores properties, but System.Text.Json with these options
			// serializes public properties as well as fields.
			return JsonSerializer.Serialize (obj, obj.GetType (), options);
		}

		public static T FromJson<T> (string json) {
			return JsonSerializer.Deserialize<T> (json, options);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public class LocalUser {
		public bool authenticated;
	}

	public static class Social {
		public static LocalUser localUser = new LocalUser ();

		public static void ShowLeaderboardUI () {
			Console.WriteLine ("Social: leaderboard asked for, not signed in");
		}

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Console.WriteLine ("Social: score " + score + " reported to " + board);
			callback (localUser.authenticated);
		}
	}
}
