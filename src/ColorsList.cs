using UnityEngine;

/// The paint colours: list A for the two camouflage slots, list B for the others. Two rows each.
public static class ColorsList {
	public static Color[] GetListA() {
		return new Color[] {
			new Color(0.29f, 0.33f, 0.13f, 1), new Color(0.55f, 0.49f, 0.42f, 1),
			new Color(0.42f, 0.31f, 0.16f, 1), new Color(0.76f, 0.70f, 0.50f, 1),
			new Color(0.18f, 0.31f, 0.31f, 1), new Color(0.44f, 0.50f, 0.56f, 1),
			new Color(0.20f, 0.20f, 0.20f, 1), new Color(0.60f, 0.60f, 0.55f, 1),
		};
	}

	public static Color[] GetListB() {
		return new Color[] {
			new Color(0.53f, 0.81f, 0.92f, 1), new Color(0.83f, 0.83f, 0.83f, 1),
			new Color(0.80f, 0.10f, 0.10f, 1), new Color(1.00f, 0.85f, 0.10f, 1),
			new Color(0.10f, 0.20f, 0.60f, 1), new Color(1.00f, 1.00f, 1.00f, 1),
			new Color(0.05f, 0.05f, 0.05f, 1), new Color(0.90f, 0.45f, 0.10f, 1),
		};
	}
}
