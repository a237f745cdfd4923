/*
 * Click moves target to this object's position, 0.5 lower on z, activates it, and hides hideTarget
 * when one is set; target must be assigned.
 */
using UnityEngine;

public class MUI_click_Select : MonoBehaviour {
	public Transform target;
	public GameObject hideTarget;

	
	public void Click()
	{
		target.position = transform.position - new Vector3(0,0,0.5f);
		target.gameObject.SetActive(true);
		if (hideTarget != null)
			hideTarget.SetActive(false);
	}
}
