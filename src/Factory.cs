using UnityEngine;

/// A factory-type objective: count is how many are left, max how many there were.
public class Factory : MonoBehaviour {
	public static int count;
	public static int max;

	void Awake() {
		count++;
		max++;
	}

	void OnDestroy() {
		count--;
	}
}
