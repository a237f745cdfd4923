/*
 * Keeps the most recently awoken BaseMenu in a static field so IsOpenedAnyBaseWindow can check
 * whether any window in its list is active.
 */
using UnityEngine;

/// The base's windows (hangar, pilots, shop...).
public class BaseMenu : MonoBehaviour {
	public GameObject[] windows;

	static BaseMenu instance;

	void Awake() {
		instance = this;
	}

	public static bool IsOpenedAnyBaseWindow() {
		// Returns false before any BaseMenu awakes, and also after it is destroyed, since the
		// Unity bool conversion treats a destroyed object as false.
		if (!instance)
			return false;
		foreach (GameObject w in instance.windows)
			if (w.activeSelf)
				return true;
		return false;
	}
}
