using UnityEngine;

/// The scene's fade from black: it runs for duration seconds after the scene starts.
public class Fade : MonoBehaviour {
	public float duration = 0.5f;

	static float fadeInEnd;

	void Awake() {
		fadeInEnd = Time.time + duration;
	}

	public static bool IsFadingIn() {
		return Time.time < fadeInEnd;
	}
}
