using UnityEngine;

/// Cloud save needs a sign-in service: it stays off unless the player's saved settings enable it.
public static class CloudSave_Game {
	public const string enabledKey = "CloudSaveEnabled";

	public static bool IsCloudEnabled() {
		return PlayerPrefs.GetInt(enabledKey) == 1;
	}
}
