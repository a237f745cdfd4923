/*
 * Whenever the current plane changes, this shows the 20 mm and cannon buttons only if the plane
 * has those parts. It also has every child upgrade button fetch the plane again.
 */
using UnityEngine;

public class UpgradesList : MonoBehaviour {
	GameObject plane;
	public GameObject button20mm;
	public GameObject buttonCannon;
	
	public void Update() {
		if(plane == PlayerPlanes.currentPlane)
			return;
		plane = PlayerPlanes.currentPlane;
		
		button20mm.SetActive(plane.GetComponent<Cannon20mm>() != null);
		buttonCannon.SetActive(plane.GetComponent<PlaneBody>().cannon != null);
		
		UpgradeButton[] b = base.gameObject.GetComponentsInChildren<UpgradeButton>();
		for(int i = 0; i < b.Length; i++) {
			b[i].UpdatePlane();
		}
	}
}
