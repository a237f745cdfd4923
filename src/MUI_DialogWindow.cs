/*
 * Holds a dialog's text meshes, buttons and picture, with private setters that other objects reach
 * by message name through SendMessage.
 */
using UnityEngine;
using System;

public class MUI_DialogWindow : MonoBehaviour {


	public TextMesh[] textMesh;
	public GameObject[] button;
	public GameObject picture;
	
	void Start () {
	
	}
	
	/// <summary>
	/// Each wrapper takes a single argument so it fits SendMessage, which passes at most one value.
	/// </summary>
	void SetText0(String text) {
		SetText(0, text);
	}
	void SetText1(String text) {
		SetText(1, text);
	}	
	void SetText2(String text) {
		SetText(2, text);
	}	
	void SetText3(String text) {
		SetText(3, text);
	}	
	
	/// <summary>
	/// Out-of-range indexes are ignored. BreakNow lets a line-breaking receiver on the text object
	/// rewrap the new text, and it raises no error if none exists.
	/// </summary>
	void SetText(int index, String text) {
		if (index >= 0 && index < textMesh.Length) {
			textMesh[index].text = text;
			textMesh[index].gameObject.SendMessage("BreakNow", SendMessageOptions.DontRequireReceiver);
		}
	}	

	void ShowButton(int index) {
		if (index >= 0 && index < button.Length) {
			button[index].SetActive(true);
		}
	}
	void HideButton(int index) {
		if (index >= 0 && index < button.Length) {
			button[index].SetActive(false);
		}
	}
	void SetPictureMaterial(Material mat) {
		if (picture)
			picture.GetComponent<Renderer>().material = mat;
	}
}
