/*
 * Scales this object uniformly between min and max from MUI_Input zoom values. It scales
 * localPosition along with it, so the object grows about its parent's origin, and it notifies a
 * MUI_Scroll on the same object. Start applies mid, clamped to the range, when mid differs from 1.
 */
using UnityEngine;

public class MUI_zoom : MonoBehaviour {

	public bool hideOnStart = true;
	
	public float min = 0.5f;
	public float max = 1.5f;
	public float mid = 1;
	public float speed = 1;
	
	MUI_Scroll scroll;
	void Awake () {
		Renderer r  = GetComponent<Renderer>();
		if (hideOnStart && r)
			r.enabled = false;
			
		scroll = GetComponent<MUI_Scroll>();
	}

	void Start()
	{
		if (mid != 1)
		{
			float prev = transform.localScale.x;
			// Divides by the old scale and multiplies by the new one, so a position of (2,0,0)
			// going from scale 1 to 1.5 becomes (3,0,0); only the x scale is read as the current
			// value.
			transform.localPosition /= prev;
			float scale = Mathf.Clamp(mid, min, max);
			transform.localPosition *= scale;
			transform.localScale = new Vector3(scale, scale, scale);
			if (scroll)
				scroll.UpdateZoom();
		}
	}
	// Update is called once per frame
	void Update () {
		if (MUI_Input.zoom)
		{
			float prev = transform.localScale.x;
			transform.localPosition /= prev;
			// Each zoom frame adds zoomVal * speed * 0.1: zoomVal 1 and speed 1 take the scale
			// from 1.0 to 1.1.
			float scale = Mathf.Clamp(prev + MUI_Input.zoomVal * speed * 0.1f, 
				min, max);
			transform.localPosition *= scale;
			transform.localScale = new Vector3(scale, scale, scale);
			if (scroll)
				scroll.UpdateZoom();
		}
	}
}
