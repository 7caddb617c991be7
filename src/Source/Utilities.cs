/*
 * Static helpers for camera bounds and hex colours, plus coroutines that update UI text or
 * rotation once per frame using Time.deltaTime.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;

public class Utilities {

	public static Bounds OrthographicBounds () {
		Camera camera = Camera.main;
		// For an orthographic view, height is twice orthographicSize and width is height times
		// aspect: size 5 on 720 by 1280 gives 5.625 by 10.
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float cameraHeight = camera.orthographicSize * 2;
		return new Bounds (camera.transform.position, new Vector3 (cameraHeight * screenAspect, cameraHeight, 0));
	}

	/// <summary>
	/// Expects six hex digits once the '#' is removed: "#F2F2F2" gives 242 per channel, about
	/// 0.949.
	/// </summary>
	public static Color hexToColor (string hex) {
		hex = hex.Replace ("#", "");
		int r = int.Parse (hex.Substring (0, 2), NumberStyles.HexNumber);
		int g = int.Parse (hex.Substring (2, 2), NumberStyles.HexNumber);
		int b = int.Parse (hex.Substring (4, 2), NumberStyles.HexNumber);
		return getColorFromRGB (r, g, b);
	}

	public static Color getColorFromRGB (int r, int g, int b) {
		return new Color (r / 255f, g / 255f, b / 255f);
	}

	public static Color getLighterColor (Color color) {
		return Color.Lerp (color, Color.white, 0.5f);
	}

	public static IEnumerator CoroutineIncreasePoint (Text text, float duration, int from, int to) {
		// Counts linearly from one value to the other, then sets the exact final value, which the
		// truncating cast can fall short of.
		for (float time = 0; time < duration; time += Time.deltaTime) {
			text.text = ((int)Mathf.Lerp (from, to, time / duration)).ToString ();
			yield return null;
		}
		text.text = to.ToString ();
	}

	public static IEnumerator CoroutineFadeOutText (Text text, float delay) {
		Color color = text.color;
		color.a = 1;
		text.color = color;
		for (float time = 0; time < delay; time += Time.deltaTime) {
			yield return null;
		}
		// Alpha falls by deltaTime each frame, so the fade lasts about one second at any frame
		// rate; it stops if the text is destroyed.
		while (text && color.a > 0) {
			color = text.color;
			color.a -= Time.deltaTime;
			text.color = color;
			yield return null;
		}
	}

	public static IEnumerator CoroutineRotateForever (GameObject go) {
		while (go) {
			Vector3 angles = go.transform.rotation.eulerAngles;
			angles.z += 90 * Time.deltaTime;
			go.transform.rotation = Quaternion.Euler (angles);
			yield return null;
		}
	}
}
