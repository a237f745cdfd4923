using UnityEngine;

/// The paint presets, from Resources/PaintPresets: one PlaneColorSetup save string a line, by id.
public static class AirplaneMaterialManager {
	/// The preset of this id; an id out of range gives preset 0.
	public static PlaneColorSetup GetSetupByID(int colorID) {
		string[] lines = (Resources.Load("PaintPresets") as TextAsset).text.Trim().Split('\n');
		PlaneColorSetup setup = new PlaneColorSetup();
		setup.LoadFromString(lines[colorID >= 0 && colorID < lines.Length ? colorID : 0].Trim());
		return setup;
	}
}
