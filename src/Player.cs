using UnityEngine;

/// The player's saved state.
public static class Player {
	public static bool HasRemovedAds() {
		return PlayerPrefs.GetInt("removedAds") == 1;
	}
}
