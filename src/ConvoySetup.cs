using UnityEngine;

/// A vehicle of the mission's convoy: currentCars is how many are left, maxCars how many there were.
public class ConvoySetup : MonoBehaviour {
	public static int currentCars;
	public static int maxCars;

	void Awake() {
		currentCars++;
		maxCars++;
	}

	void OnDestroy() {
		currentCars--;
	}
}
