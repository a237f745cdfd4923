using UnityEngine;

/// The units of the armies: prefabs named nation_type, e.g. ger_truck.
public class ArmyManager : MonoBehaviour {
	public GameObject[] units;

	static ArmyManager instance;

	void Awake() {
		instance = this;
	}

	/// The nation's prefab of this type, or null.
	public static GameObject Get(eNation nation, eqType type) {
		if (instance)
			foreach (GameObject u in instance.units)
				if (u.name == nation + "_" + type)
					return u;
		return null;
	}
}
