using UnityEngine;

/// The screen size the UI is laid out for.
public static class MUI_Screen {
	public static int width { get { return Screen.width; } }
	public static int height { get { return Screen.height; } }
}
