using UnityEngine;

/// <summary>
/// The message box of the scene: shows a text in its MUI_DialogWindow. Button 1 offers gold from the shop.
/// </summary>
public class MessageBox : MonoBehaviour {
	public MUI_DialogWindow window;
	public Material nursePicture;

	static MessageBox instance;

	void Awake() {
		instance = this;
	}

	static void Open(string text, bool goldButton) {
		GameObject w = instance.window.gameObject;
		w.SetActive(true);
		w.SendMessage("SetText0", text);
		w.SendMessage(goldButton ? "ShowButton" : "HideButton", (object)1);
	}

	public static bool IsOpen() {
		return instance && instance.window.gameObject.activeSelf;
	}

	public static void Show(string text) {
		Open(text, false);
	}

	public static void ShowGoldInApp(string text) {
		Open(text, true);
	}

	public static void ShowNurse(string text) {
		Open(text, false);
		instance.window.gameObject.SendMessage("SetPictureMaterial", instance.nursePicture);
	}
}
