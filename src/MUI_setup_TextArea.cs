using UnityEngine;

/// <summary>
/// On Start, shrinks its TextMesh's character size so the text fits the area (width x height, local units).
/// </summary>
public class MUI_setup_TextArea : MonoBehaviour {
	public float width = 1;
	public float height = 1;

	void Start() {
		TextMesh t = GetComponent<TextMesh>();
		string[] lines = t.text.Split('\n');
		int longest = 1;
		foreach (string line in lines)
			longest = Mathf.Max(longest, line.Length);
		float cw = MUI_setup_LineBreak.CharWidth(t);
		float fit = Mathf.Min(width / (longest * cw), height / (lines.Length * 2 * cw));
		if (fit < 1)
			t.characterSize *= fit;
	}
}
