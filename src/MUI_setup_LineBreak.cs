using UnityEngine;

/// <summary>
/// Breaks its TextMesh's text into lines that fit width (in the text's local units) on BreakNow.
/// A character is taken as half a line high: characterSize * fontSize / 20 wide (font size 0 counts as 13).
/// </summary>
public class MUI_setup_LineBreak : MonoBehaviour {
	public float width = 1;

	public static float CharWidth(TextMesh t) {
		return t.characterSize * (t.fontSize > 0 ? t.fontSize : 13) / 20f;
	}

	void BreakNow() {
		TextMesh t = GetComponent<TextMesh>();
		int maxChars = Mathf.Max(1, (int)(width / CharWidth(t)));
		string result = string.Empty;
		foreach (string paragraph in t.text.Split('\n')) {
			string line = string.Empty;
			foreach (string word in paragraph.Split(' ')) {
				if (line.Length > 0 && line.Length + 1 + word.Length > maxChars) {
					result += line + "\n";
					line = word;
				} else {
					line = line.Length > 0 ? line + " " + word : word;
				}
			}
			result += line + "\n";
		}
		t.text = result.Substring(0, result.Length - 1);
	}
}
