using UnityEngine;

/// <summary>
/// A scroll area: it follows a vertical drag that MUI_Input hands it, between its start and its start
/// plus size.y. Both scale with the zoom, as MUI_zoom scales the area's position.
/// </summary>
public class MUI_Scroll : MonoBehaviour {
	public Vector2 size;
	public Vector2 offset;
	public float zoom = 1;

	/// The start at zoom 1, and where the area stood when the drag began.
	Vector3 start;
	Vector3 grabbed;

	void Awake() {
		UpdateZoom();
		start = transform.localPosition / zoom;
	}

	public void SetSize(Vector2 s) {
		size = s;
	}

	public void SetOffset(Vector2 o) {
		offset = o;
	}

	public void ResetScroll() {
		transform.localPosition = start * zoom;
	}

	/// Takes the zoom from the area's scale.
	public void UpdateZoom() {
		zoom = transform.localScale.x;
	}

	public void Grab() {
		grabbed = transform.position;
	}

	/// Moves the area by the drag's move since Grab, kept within its range.
	public void Drag(Vector3 move) {
		transform.position = grabbed + move;
		Vector3 p = transform.localPosition;
		p.y = Mathf.Clamp(p.y, start.y * zoom, (start.y + size.y) * zoom);
		transform.localPosition = p;
	}
}
