/*
 * Keeps the most recently awoken BaseLocation in a static field so GetForestPrefab can return its
 * forestPrefab. Awake also calls MissionGenerator.StartCounts.
 */
using UnityEngine;

/// The player's base: its forest.
public class BaseLocation : MonoBehaviour {
	public GameObject forestPrefab;

	static BaseLocation instance;

	void Awake() {
		instance = this;
		MissionGenerator.StartCounts();
	}

	public static GameObject GetForestPrefab() {
		// Throws a NullReferenceException if no BaseLocation has awoken yet, because instance is
		// still null then.
		return instance.forestPrefab;
	}
}
