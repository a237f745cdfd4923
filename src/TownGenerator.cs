using UnityEngine;

/// The towns of the mission: the ground inside a town stands at the town's level.
public class TownGenerator : MonoBehaviour {
	public float radius = 300;
	public int level = 20;

	static TownGenerator[] towns = new TownGenerator[0];

	void Awake() {
		towns = (TownGenerator[])FindObjectsOfType(typeof(TownGenerator));
	}

	/// The height h at pos, or the level of a town pos is in.
	public static float GetH(Vector3 pos, int h) {
		foreach (TownGenerator t in towns) {
			if (t == null)
				continue;
			Vector3 d = pos - t.transform.position;
			d.y = 0;
			if (d.magnitude < t.radius)
				return t.level;
		}
		return h;
	}
}
