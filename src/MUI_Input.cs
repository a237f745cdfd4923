using UnityEngine;

/// <summary>
/// Pointer input of the MUI buttons. A mouse press on a collider sends it Down; the release sends Up,
/// and Click when it is released over the same object. The scroll wheel zooms for the frame it turns.
/// </summary>
public class MUI_Input : MonoBehaviour {
	public static KeyCode backKeyCode = KeyCode.Escape;

	public static bool zoom { get { return Input.mouseScrollDelta.y != 0; } }
	public static float zoomVal { get { return Input.mouseScrollDelta.y; } }

	/// The camera that shows the buttons.
	public Camera cam;
	public float maxDistance = 1000;

	GameObject pressed;

	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			pressed = ObjectUnderPointer();
			if (pressed)
				pressed.SendMessage("Down", SendMessageOptions.DontRequireReceiver);
		}
		if (Input.GetMouseButtonUp(0) && pressed) {
			GameObject released = pressed;
			pressed = null;
			released.SendMessage("Up", SendMessageOptions.DontRequireReceiver);
			if (released && ObjectUnderPointer() == released)
				released.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
		}
	}

	GameObject ObjectUnderPointer() {
		RaycastHit hit;
		if (cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, maxDistance, Physics.DefaultRaycastLayers))
			return hit.collider.gameObject;
		return null;
	}
}
