using UnityEngine;

/// Started once by StartApplication before the game's values are used.
public static class AntiCheat {
	public static void Initialize() {
		Debug.Log("AntiCheat initialized");
	}
}
