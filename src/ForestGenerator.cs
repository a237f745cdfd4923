using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects the positions of the mission's trees, for the forest to be built from.
/// </summary>
public static class ForestGenerator {
	public static List<Vector3> trees = new List<Vector3>();
	/// Distance between trees along a line, and the radius of a group.
	public static float treeDistance = 60;

	/// A group of trees around pos: five, or one when dense is false.
	public static void AddTreesAroundPos(Vector3 pos, bool dense) {
		trees.Add(pos);
		if (!dense)
			return;
		trees.Add(pos + new Vector3(treeDistance, 0, 0));
		trees.Add(pos + new Vector3(-treeDistance, 0, 0));
		trees.Add(pos + new Vector3(0, 0, treeDistance));
		trees.Add(pos + new Vector3(0, 0, -treeDistance));
	}

	/// Trees from a towards b, treeDistance apart.
	public static void AddTreesOnLine(Vector3 a, Vector3 b) {
		int n = (int)((b - a).magnitude / treeDistance);
		for (int i = 0; i < n; i++)
			trees.Add(a + (b - a) * ((float)i / n));
	}

	public static void AddTreeTown(Vector3 pos) {
		trees.Add(pos);
	}
}
