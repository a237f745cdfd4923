/*
 * A hangar button for one plane upgrade, which shows the upgrade's level as alpha at 0.2 per level
 * and opens the buy window on click. It fetches the plane's body and 20 mm cannon again whenever
 * the player plane reference changes.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour {
	public eUpgrade upgrade;
	public Renderer icon;
	public UpgradeBuyWindow buyWindow;
	PlayerPlane playerPlane;
	PlaneBody planeBody;
	Cannon20mm canon20mm;
	
	public void OnEnable() {
		UpdatePlane();
	}
	
	public void UpdatePlane() {
		playerPlane = PlayerPlanes.playerPlane;
		// With no player plane, the parts and alpha keep their previous values.
		if(playerPlane == null)
			return;
		planeBody = PlayerPlanes.currentPlane.GetComponent<PlaneBody>();
		canon20mm = PlayerPlanes.currentPlane.GetComponent<Cannon20mm>();
		Print();
	}
	
	public void Print() {
		Renderer r = GetComponent<Renderer>();
		Color c = r.material.GetColor("_Color");
		c.a = playerPlane.GetUpgrade((int)upgrade) * 0.2f;
		r.material.SetColor("_Color", c);
	}

	public void Click() {
		// Cannon upgrades are ignored on planes without the matching cannon.
		if(upgrade == eUpgrade.cannonAmmp20mm && canon20mm == null)
			return;
		if(upgrade == eUpgrade.cannonCooling && planeBody.cannon == null)
			return;
		buyWindow.SetUpgrade(upgrade, icon.material);
	}
	
	public void Update() {
		// Takes the new plane's parts and repaints only when the player plane reference changes.
		if(playerPlane == PlayerPlanes.playerPlane)
			return;
		UpdatePlane();
	}
}
