using UnityEngine;

/// <summary>
/// A plane's pilot AI: its orders (targets to attack, reload, home) as the squad tags give them.
/// A reload flight lasts maxFlyReloadTime seconds and fills the bomb bay again.
/// </summary>
public class AIPilot : MonoBehaviour {
	public static float maxFlyReloadTime = 60;
	/// Layers the ground is on, for ray casts down to it.
	public static int groundLayerMask = 1 << 10;

	public bool flyReload;
	public float flyReloadTime;
	public bool flyHome;
	public bool attackPlanes = true;
	public bool attackVehicles = true;
	public bool attackStructures = true;
	public bool ace;
	public Transform target;

	/// The plane carries bombs.
	public bool HasMaxBombs() {
		BombBay bay = GetComponent<BombBay>();
		return bay != null && bay.maxBombs > 0;
	}

	public bool CanReload() {
		return !flyReload && !flyHome;
	}

	/// A plane of the player's side; with requireIntact, only while its hull is not destroyed.
	public bool CanBePlayedByPlayer(bool requireIntact) {
		Hull hull = GetComponent<Hull>();
		return hull != null && hull.party == eParty.friend && (!requireIntact || hull.GetDamage() < 1);
	}

	public void FlyReload() {
		flyReload = true;
		flyReloadTime = Time.time;
	}

	public void FlyHome() {
		flyHome = true;
	}

	void SetAce() {
		ace = true;
	}

	void Update() {
		if (flyReload && Time.time - flyReloadTime >= maxFlyReloadTime) {
			flyReload = false;
			BombBay bay = GetComponent<BombBay>();
			if (bay != null)
				bay.bombs = bay.maxBombs;
		}
	}
}
