using UnityEngine;

/// A bridge objective: count is how many are standing.
public class Bridge : MonoBehaviour {
	public static int count;

	void Awake() {
		count++;
	}

	void OnDestroy() {
		count--;
	}
}
