using UnityEngine;

/// A car of the mission's train: currentCars is how many are left, maxCars how many there were.
public class TrainSetup : MonoBehaviour {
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
