using UnityEngine;

/// Started once by StartApplication before the game's values are used.
public static class AntiCheat {
	public static bool initialized;

	public static void Initialize() {
		initialized = true;
		Debug.Log("AntiCheat initialized");
	}
}
