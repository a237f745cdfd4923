/*
 * Passes the given address straight to Application.OpenURL, without any checks of its own.
 */
using UnityEngine;

public static class OpenUrl {
	public static void Open(string url) {
		Application.OpenURL(url);
	}
}
