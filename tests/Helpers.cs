using System.Collections.Generic;
using UnityEngine;

// Plays the host: clears the scene, runs frames, taps the screen.
public static class Host {
	public static void NewScene() {
		EngineLoop.HostLoadScene("test");
		EngineLoop.Logged.Clear();
		Time.timeScale = 1;
	}

	public static void Frames(int n, float dt = 0.02f) {
		for (int i = 0; i < n; i++) EngineLoop.Frame(dt);
	}

	public static GameObject Make(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent;
		return go;
	}

	// A camera at z -10 looking along +z, 5 units half-height, and the MUI input that uses it.
	public static MUI_Input Input() {
		Camera cam = Make("Camera").AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		MUI_Input input = Make("Input").AddComponent<MUI_Input>();
		input.cam = cam;
		return input;
	}

	// A press and release on the screen point over the world point (x, y).
	public static void Tap(float x, float y) {
		Vector3 screen = new Vector3(Screen.width / 2f + x * Screen.height / 10f, Screen.height / 2f + y * Screen.height / 10f, 0);
		UnityEngine.Input.HostSetMouse(screen, true);
		EngineLoop.Frame(0.02f);
		UnityEngine.Input.HostSetMouse(screen, false);
		EngineLoop.Frame(0.02f);
	}
}

// Records the messages it receives.
public class Recorder : MonoBehaviour {
	public List<string> got = new List<string>();
	void Click() { got.Add("Click"); }
	void Ping() { got.Add("Ping"); }
	void PingArg(object value) { got.Add("Ping " + value); }
}

public static class Shop {
	// A new player, and a new IAPManager whose store has answered its initialisation.
	public static IAPManager Fresh(bool initializationFails = false) {
		Host.NewScene();
		PlayerPrefs.DeleteAll();
		EngineLoop.Logged.Clear();
		Player.Load();
		if (IAPManager.Instance()) Object.Destroy(IAPManager.Instance().gameObject);
		UnityEngine.Purchasing.UnityPurchasing.HostAnswerPaid = false;
		UnityEngine.Purchasing.UnityPurchasing.HostInitializationFails = initializationFails;
		IAPManager m = new GameObject("IAPManager").AddComponent<IAPManager>();
		EngineLoop.Frame(0.02f);
		UnityEngine.Purchasing.UnityPurchasing.HostInitializationFails = false;
		return m;
	}

	// A shop button for the sku, with a name, description, info and price text and an icon.
	public static IAP_click_Purchase Button(string sku, bool preview = false) {
		GameObject b = Host.Make("Button " + sku);
		b.SetActive(false);
		IAP_click_Purchase p = b.AddComponent<IAP_click_Purchase>();
		p.sku = sku;
		p.boostersTokensPreview = preview;
		p.setNameText = Host.Make("Name", b.transform).AddComponent<TextMesh>();
		p.setDescriptionTextLong = Host.Make("Desc", b.transform).AddComponent<TextMesh>();
		p.setInfoTextLong = Host.Make("Info", b.transform).AddComponent<TextMesh>();
		p.setPriceText = Host.Make("Price", b.transform).AddComponent<TextMesh>();
		p.iconObject = Host.Make("Icon", b.transform);
		p.iconObject.AddComponent<Renderer>();
		return p;
	}
}

public static class Base {
	public static MUI_DialogWindow dialog;

	// A new player and a base scene with its message box and radio.
	public static void Fresh() {
		Host.NewScene();
		PlayerPrefs.DeleteAll();
		Player.Load();
		Player.structures[2] = 2;
		Player.pilotsInBarrack = 5;
		Radio.Stop();
		GameObject box = Host.Make("MessageBox");
		box.SetActive(false);
		dialog = Host.Make("Dialog").AddComponent<MUI_DialogWindow>();
		dialog.textMesh = new[] { Host.Make("Text", dialog.transform).AddComponent<TextMesh>() };
		dialog.button = new[] { Host.Make("Ok", dialog.transform), Host.Make("Gold", dialog.transform) };
		dialog.picture = Host.Make("Picture", dialog.transform);
		dialog.picture.AddComponent<Renderer>();
		dialog.gameObject.SetActive(false);
		box.AddComponent<MessageBox>().window = dialog;
		box.SetActive(true);
		Host.Make("Radio").AddComponent<Radio>();
	}

	public static string Shown() { return dialog.gameObject.activeSelf ? dialog.textMesh[0].text : null; }

	public static TextMesh Text(string name, Transform parent) { return Host.Make(name, parent).AddComponent<TextMesh>(); }

	// A plane prefab of the hangar's shop.
	public static GameObject Plane(string prefabID, int price, params ePilotSkill[] seats) {
		GameObject p = Host.Make(prefabID);
		PlaneBody body = p.AddComponent<PlaneBody>();
		body.price = price;
		body.pilotType = seats;
		p.AddComponent<Renderer>();
		return p;
	}

	public static PlayerPlanes Hangar(params GameObject[] shopPlanes) {
		PlayerPlanes h = Host.Make("Hangar").AddComponent<PlayerPlanes>();
		h.shopPlanes = shopPlanes;
		h.planeSpot = Host.Make("Spot").transform;
		return h;
	}

	public static PlayerPlane Own(string prefabID) {
		Player.AddInAppPlayerPlane(prefabID);
		PlayerPlane p = Player.GetPlayerPlane(prefabID);
		p.fromIAP = false;
		return p;
	}
}
