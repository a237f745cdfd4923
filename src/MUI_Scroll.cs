using UnityEngine;

/// <summary>
/// A scroll area: keeps its size and offset and puts its content back at the start on ResetScroll.
/// </summary>
public class MUI_Scroll : MonoBehaviour {
	/// The scrolled content; its start is where it stands on Awake.
	public Transform content;
	public Vector2 size;
	public Vector2 offset;
	public float zoom = 1;

	Vector3 startPosition;

	void Awake() {
		if (content == null)
			content = transform;
		startPosition = content.localPosition;
	}

	public void SetSize(Vector2 s) {
		size = s;
	}

	public void SetOffset(Vector2 o) {
		offset = o;
	}

	public void ResetScroll() {
		content.localPosition = startPosition;
	}

	/// Takes the zoom from the area's scale.
	public void UpdateZoom() {
		zoom = transform.localScale.x;
	}
}
