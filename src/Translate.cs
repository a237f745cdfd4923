using UnityEngine;

/// <summary>
/// On Start, replaces its TextMesh's text by the translation of key (the text itself when key is empty).
/// </summary>
public class Translate : MonoBehaviour {
	public string key;

	void Start() {
		TextMesh t = GetComponent<TextMesh>();
		t.text = Trl.Get(key != string.Empty ? key : t.text);
	}
}
