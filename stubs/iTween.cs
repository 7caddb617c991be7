// Stand-in for the iTween tween plug-in: each tween is a component on its target that waits "delay", moves its value
// linearly over "time" to the end, then sends "onComplete" (with "onCompleteParams") to "onCompleteTarget" and removes itself.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear, easeOutCubic, easeInCubic, easeOutBack, easeInOutBack, easeInOutBounce
	}

	public enum LoopType {
		none, loop, pingPong
	}

	Hashtable args;
	Func<Action<float>> begin;
	Action<float> apply;
	float delay;
	float time;
	float elapsed;
	bool backwards;

	public static Hashtable Hash (params object[] pairs) {
		var hash = new Hashtable ();
		for (int i = 0; i < pairs.Length; i += 2) {
			hash [((string)pairs [i]).ToLower ()] = pairs [i + 1];
		}
		return hash;
	}

	static void Add (GameObject target, Hashtable args, Func<Action<float>> begin) {
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.begin = begin;
		tween.delay = args.Contains ("delay") ? Convert.ToSingle (args ["delay"]) : 0;
		tween.time = args.Contains ("time") ? Convert.ToSingle (args ["time"]) : 1;
	}

	void Update () {
		delay -= Time.deltaTime;
		if (delay > 0) {
			return;
		}
		if (apply == null) {
			apply = begin ();
		}
		elapsed += Time.deltaTime;
		// Real iTween eases by the easetype argument, which defaults to easeOutExpo, but this stub
		// ignores it and always advances linearly.
		float p = time > 0 ? Mathf.Min (elapsed / time, 1) : 1;
		apply (backwards ? 1 - p : p);
		if (p < 1) {
			return;
		}
		if (args ["looptype"] is LoopType) {
			elapsed = 0;
			backwards = (LoopType)args ["looptype"] == LoopType.pingPong && !backwards;
			return;
		}
		Destroy (this);
		if (args.Contains ("oncomplete")) {
			GameObject target = args ["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage ((string)args ["oncomplete"], args ["oncompleteparams"]);
		}
	}

	public static void Stop (GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween> ()) {
			Destroy (tween);
		}
	}

	public static void MoveTo (GameObject target, Vector3 position, float time) {
		MoveTo (target, Hash ("position", position, "time", time));
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Lerp (target, args, (Vector3)args ["position"], () => target.transform.position, v => target.transform.position = v);
	}

	static void Lerp (GameObject target, Hashtable args, Vector3 to, Func<Vector3> get, Action<Vector3> set) {
		Add (target, args, () => {
			Vector3 from = get ();
			return p => set (Vector3.Lerp (from, to, p));
		});
	}

	public static void MoveBy (GameObject target, Hashtable args) {
		Vector3 amount = (Vector3)args ["amount"];
		Add (target, args, () => {
			float done = 0;
			return p => {
				target.transform.position += amount * (p - done);
				done = p;
			};
		});
	}

	public static void ScaleTo (GameObject target, Vector3 scale, float time) {
		ScaleTo (target, Hash ("scale", scale, "time", time));
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Lerp (target, args, (Vector3)args ["scale"], () => target.transform.localScale, v => target.transform.localScale = v);
	}

	public static void ScaleFrom (GameObject target, Hashtable args) {
		Vector3 from = (Vector3)args ["scale"];
		Add (target, args, () => {
			Vector3 to = target.transform.localScale;
			return p => target.transform.localScale = Vector3.Lerp (from, to, p);
		});
	}

	public static void RotateTo (GameObject target, Vector3 rotation, float time) {
		// Lerps raw Euler angles, so it can turn the long way round, where real iTween takes the
		// shorter path.
		Lerp (target, Hash ("time", time), rotation, () => target.transform.rotation.eulerAngles, v => target.transform.rotation = Quaternion.Euler (v));
	}

	public static void ColorTo (GameObject target, Hashtable args) {
		Color to = (Color)args ["color"];
		Material material = target.GetComponent<Renderer> ().material;
		Add (target, args, () => {
			Color from = material.color;
			return p => material.color = Color.Lerp (from, to, p);
		});
	}

	public static void FadeTo (GameObject target, Hashtable args) {
		float to = Convert.ToSingle (args ["alpha"]);
		Graphic graphic = target.GetComponent<Graphic> ();
		SpriteRenderer sprite = target.GetComponent<SpriteRenderer> ();
		Add (target, args, () => {
			float from = graphic ? graphic.color.a : sprite.color.a;
			return p => {
				if (graphic) {
					graphic.color = new Color (graphic.color.r, graphic.color.g, graphic.color.b, Mathf.Lerp (from, to, p));
				} else {
					sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Lerp (from, to, p));
				}
			};
		});
	}

	public static void ShakePosition (GameObject target, Hashtable args) {
		Vector3 amount = (Vector3)args ["amount"];
		Add (target, args, () => {
			Vector3 origin = target.transform.position;
			// Real iTween shakes by random offsets that shrink over time, but this stub uses a
			// fixed sine wave that decays to zero.
			return p => target.transform.position = origin + amount * ((float)Math.Sin (p * 60) * (1 - p));
		});
	}
}
