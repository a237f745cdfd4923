using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Translations, read from Resources/Translation: one "key=text" a line, "\n" for a line break.
/// A missing key gives the key itself.
/// </summary>
public static class Trl {
	static Dictionary<string, string> texts;

	static Dictionary<string, string> Texts() {
		if (texts == null) {
			texts = new Dictionary<string, string>();
			TextAsset file = Resources.Load("Translation") as TextAsset;
			foreach (string line in file.text.Split('\n')) {
				int eq = line.IndexOf('=');
				if (eq > 0)
					texts[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
		return texts;
	}

	public static bool Has(string key) {
		return Texts().ContainsKey(key);
	}

	public static string Get(string key) {
		string text;
		if (!Texts().TryGetValue(key, out text))
			text = key;
		return text;
	}

	public static string GetFormat(string key, params string[] args) {
		return string.Format(Get(key), args);
	}
}
