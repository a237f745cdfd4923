using UnityEngine;

/// <summary>
/// Pointer input of the MUI buttons. A mouse press on a collider sends it Down; the release sends Up,
/// and Click when it is released over the same object without the pointer having moved more than
/// maxClickMove pixels. While the button is held, a scroll area holding the pressed object follows the
/// pointer up and down. The scroll wheel zooms for the frame it turns.
/// </summary>
public class MUI_Input : MonoBehaviour {
	public static KeyCode backKeyCode = KeyCode.Escape;

	public static bool zoom { get { return Input.mouseScrollDelta.y != 0; } }
	public static float zoomVal { get { return Input.mouseScrollDelta.y; } }

	/// The camera that shows the buttons.
	public Camera cam;
	public float maxDistance = 1000;
	public float maxClickMove = 5;

	GameObject pressed;
	Vector3 pressPosition;
	MUI_Scroll scroll;
	Vector3 grabPoint;

	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			pressed = ObjectUnderPointer();
			pressPosition = Input.mousePosition;
			scroll = pressed ? ScrollOf(pressed.transform) : null;
			if (scroll) {
				scroll.Grab();
				grabPoint = PointerAt(scroll.transform.position);
			}
			if (pressed)
				pressed.SendMessage("Down", SendMessageOptions.DontRequireReceiver);
		}
		if (Input.GetMouseButton(0) && scroll)
			scroll.Drag(cam.transform.up * Vector3.Dot(PointerAt(grabPoint) - grabPoint, cam.transform.up));
		if (Input.GetMouseButtonUp(0) && pressed) {
			GameObject released = pressed;
			pressed = null;
			scroll = null;
			released.SendMessage("Up", SendMessageOptions.DontRequireReceiver);
			if (released && ObjectUnderPointer() == released && (Input.mousePosition - pressPosition).magnitude <= maxClickMove)
				released.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
		}
	}

	GameObject ObjectUnderPointer() {
		RaycastHit hit;
		if (cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, maxDistance, Physics.DefaultRaycastLayers))
			return hit.collider.gameObject;
		return null;
	}

	/// The point under the pointer at the depth of the given point.
	Vector3 PointerAt(Vector3 depth) {
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		Vector3 forward = cam.transform.forward;
		return ray.origin + ray.direction * (Vector3.Dot(depth - ray.origin, forward) / Vector3.Dot(ray.direction, forward));
	}

	static MUI_Scroll ScrollOf(Transform t) {
		while (t && !t.GetComponent<MUI_Scroll>())
			t = t.parent;
		return t ? t.GetComponent<MUI_Scroll>() : null;
	}
}
