using UnityEngine;

/// <summary>
/// force set local position of 
/// object, descript in ANCOR euis
/// </summary>

public class MUI_setup_Anchor : MonoBehaviour {
	public bool hideOnStart = true;

	// Use this for initialization
	void Awake () {
		Vector3 pos = transform.localPosition;
		// Positions laid out for a 4:3 screen are spread to the real aspect. Example: 16:9 gives
		// 1.778 * 0.75 = 1.33.
		pos.x *=  MUI_Screen.width * 0.75f / MUI_Screen.height;
		transform.localPosition = pos;
		
		Renderer r  = GetComponent<Renderer>();
		if (hideOnStart && r)
			r.enabled = false;
	}

}
