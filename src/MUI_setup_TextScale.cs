/*
 * Keeps text undistorted under non-uniform parent scaling. Calculate uses the object's own y scale
 * for both axes, then multiplies x by the ratio of the parents' accumulated y scale to their x
 * scale. Example: parents (4,1) and own y 0.2 give a local scale of (0.05, 0.2) and a world scale
 * of (0.2, 0.2).
 */
using UnityEngine;

public class MUI_setup_TextScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Calculate();
	}
	
	
	public void Calculate()
	{
		Vector3 scale = new Vector3(transform.localScale.y, 
									transform.localScale.y, 
									1.0f);
		Vector3 localScale = new Vector3(1,1,1);
		for (Transform t=transform.parent; t!=null; t = t.parent) {
			localScale.x *= t.localScale.x;
			localScale.y *= t.localScale.y;
		}
		scale.x *= localScale.y / localScale.x;
		transform.localScale = scale;

	}
	
	public void CalculateAuto()
	{
		// Resets the character size, font size 30 and y scale 0.2 before recalculating; a TextMesh
		// is required.
		TextMesh tm = gameObject.GetComponent<TextMesh>();
		tm.characterSize = 1;
		tm.fontSize = 30;
		Vector3 scale = new Vector3(transform.localScale.y, 
									transform.localScale.y, 
									1.0f);
		scale.y = 0.2f;
		transform.localScale = scale;
		Calculate ();
	}
}
