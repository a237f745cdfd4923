/*
 * Keeps checkbox flags and slider values in arrays sized by the eCheck and eSlider enums, plus a
 * layout scale. Save packs all of them into one PlayerPrefs string. Load resets everything to the
 * defaults and then overwrites whatever that string holds. CanLoad only tells whether such a
 * string exists; Load without one leaves the defaults in place.
 */
using UnityEngine;

/// <summary>
/// The UI settings: checkbox states, slider values and the layout scale, saved through PlayerPrefs.
/// </summary>
public static class MUI_data {
	const string saveKey = "MUI_data";

	/// <summary>
	/// The enum value cast to int indexes straight into this array, so eCheck's values must run
	/// from 0 to count minus one. eSlider's values are used the same way.
	/// </summary>
	static bool[] checks = new bool[System.Enum.GetValues(typeof(eCheck)).Length];
	/// <summary>
	/// Every slider starts at 1; the lambda ignores the zeros ConvertAll hands it.
	/// </summary>
	static float[] sliders = System.Array.ConvertAll(new float[System.Enum.GetValues(typeof(eSlider)).Length], v => 1f);

	/// UI layout scale.
	public static float scale = 1;

	public static bool Get(eCheck check) {
		return checks[(int)check];
	}

	public static void Switch(eCheck check) {
		checks[(int)check] = !checks[(int)check];
	}

	public static float GetFloat(eSlider slider) {
		return sliders[(int)slider];
	}

	public static bool CanLoad() {
		return PlayerPrefs.HasKey(saveKey);
	}

	/// Defaults: every checkbox off, every slider full, scale 1.
	public static void Init() {
		// A fresh array clears every flag, and its length still follows eCheck.
		checks = new bool[checks.Length];
		for (int i = 0; i < sliders.Length; i++)
			sliders[i] = 1;
		scale = 1;
	}

	/// Saved as "checks|sliders|scale", e.g. "01|1;0.5|1".
	public static void Save() {
		string c = string.Empty;
		foreach (bool b in checks)
			c += b ? "1" : "0";
		string[] s = new string[sliders.Length];
		for (int i = 0; i < sliders.Length; i++)
			s[i] = sliders[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(saveKey, c + "|" + string.Join(";", s) + "|" + scale.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	public static void Load() {
		Init();
		string[] parts = PlayerPrefs.GetString(saveKey).Split('|');
		// One character is read per checkbox. A shorter saved string leaves the remaining boxes
		// off, and extra characters are ignored.
		for (int i = 0; i < checks.Length && i < parts[0].Length; i++)
			checks[i] = parts[0][i] == '1';
		// A string with fewer than three parts keeps the default sliders and scale, but the
		// checkbox flags already read still apply.
		if (parts.Length < 3)
			return;
		string[] s = parts[1].Split(';');
		for (int i = 0; i < sliders.Length && i < s.Length; i++)
			float.TryParse(s[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out sliders[i]);
		float.TryParse(parts[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out scale);
	}
}
