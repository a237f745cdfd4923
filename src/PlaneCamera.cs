using UnityEngine;

/// The flight camera.
public class PlaneCamera : MonoBehaviour {
	public static Transform t;

	void Awake() {
		t = transform;
	}
}
