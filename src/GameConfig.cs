/*
 * Reads the text asset Resources/GameConfig once, on the first query, into a key-to-value table
 * and caches it there. Boolean lookups then use that table; if the asset is missing, the table is
 * empty and every key reads false.
 */
using System.Collections.Generic;
using UnityEngine;

/// The game's settings, read from Resources/GameConfig (one "key=value" a line).
public static class GameConfig {
	static Dictionary<string, string> values;

	public static bool GetConfigValueAsBool(string key) {
		if (values == null) {
			values = new Dictionary<string, string>();
			TextAsset file = Resources.Load("GameConfig") as TextAsset;
			if (file != null)
				foreach (string line in file.text.Split('\n')) {
					int eq = line.IndexOf('=');
					// Lines with no '=', or that start with one, are skipped. A repeated key keeps
					// its last value, and Trim removes any '\r' left over from Windows line ends.
					if (eq > 0) values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
		}
		string v;
		// Only "1" or "true" in any letter case counts as true, so "TRUE" does but "yes" or a
		// missing key does not.
		return values.TryGetValue(key, out v) && (v == "1" || v.ToLowerInvariant() == "true");
	}
}
