using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hangar: the shop planes of every nation (prefabs named by prefab id, E*, G* or R* by nation),
/// and the plane shown, owned (playerPlane set) or in the shop (playerPlane null).
/// </summary>
public class PlayerPlanes : MonoBehaviour {
	public static PlayerPlanes instance;
	public static PlayerPlane playerPlane;
	public static GameObject currentPlane;

	public GameObject[] shopPlanes;
	/// Where the plane stands.
	public Transform planeSpot;
	public bool isShop;

	void Awake() {
		instance = this;
	}

	static List<GameObject> NationPlanes() {
		char initial = "EGR"[Player.GetNation()];
		return new List<GameObject>(System.Array.FindAll(instance.shopPlanes, p => p.name[0] == initial));
	}

	public static int GetShopPlanesCount() {
		return NationPlanes().Count;
	}

	public static GameObject GetShopPlane(int index) {
		List<GameObject> planes = NationPlanes();
		return index < planes.Count ? planes[index] : null;
	}

	/// The first plane is free.
	public static bool IsFreePlanePurchaseNow(int price) {
		return Player.GetPlanesCount() == 0;
	}

	public void ResetIsShop() {
		isShop = false;
	}

	public void StartPlaneShop(GameObject prefab) {
		isShop = true;
		playerPlane = null;
		Show(prefab);
	}

	public static void LoadPlane(GameObject prefab) {
		playerPlane = Player.GetPlayerPlane(prefab);
		instance.Show(prefab);
		if (playerPlane != null)
			currentPlane.SendMessage("SetColorSetup", playerPlane.colorSetup ?? AirplaneMaterialManager.GetSetupByID(playerPlane.colorID));
	}

	void Show(GameObject prefab) {
		if (currentPlane)
			Destroy(currentPlane);
		currentPlane = (GameObject)Instantiate(prefab, planeSpot.position, planeSpot.rotation);
		currentPlane.name = prefab.name;
	}

	/// Logs the shown plane's state and crew.
	public static void PrintState() {
		if (playerPlane != null)
			Debug.Log("Plane " + playerPlane.prefabID + " state " + playerPlane.state + " pilots " + string.Join(",", playerPlane.pilots));
	}
}
