using UnityEngine;

/// The mission's weather; sun is the sun light, shining along its forward.
public class Weather : MonoBehaviour {
	public static Transform sun;
	public Transform sunLight;

	void Awake() {
		sun = sunLight;
	}
}
