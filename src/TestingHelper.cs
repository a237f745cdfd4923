using UnityEngine;

/// Test switches placed in a scene.
public class TestingHelper : MonoBehaviour {
	public static TestingHelper instance;
	public bool dontUseColorSetup;

	void Awake() {
		instance = this;
	}
}
