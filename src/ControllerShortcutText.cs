using UnityEngine;

/// <summary>
/// Shows the controller shortcut of a button on its TextMesh.
/// </summary>
public class ControllerShortcutText : MonoBehaviour {
	public string shortcut;

	public void UpdateText() {
		TextMesh t = GetComponent<TextMesh>();
		if (t)
			t.text = shortcut;
	}
}
