using UnityEngine;

/// The heights that the heightmap's channels stand for.
public static class TerrainHeight {
	/// Mountains (red above 0.2), hills (green) and bumps (blue), in units at full channel.
	public static Vector3 heights = new Vector3(600, 150, 40);

	public static Vector3 InitHValues() {
		return heights;
	}
}
