using UnityEngine;

/// <summary>
/// A unit's hull: its armor, damage (0 intact, 1 destroyed), side and whether it is a mission objective.
/// </summary>
public class Hull : MonoBehaviour {
	public float armor = 1;
	public float damage;
	public eParty party = eParty.enemy;
	public bool isObjective;

	public float GetDamage() {
		return damage;
	}

	void SetParty(eParty p) {
		party = p;
	}

	void SetObjective(bool objective) {
		isObjective = objective;
	}
}
