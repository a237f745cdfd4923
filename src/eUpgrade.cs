/// Plane upgrades: indexes of PlayerPlane's upgrade levels and of the keys tUpgrade_n, tUpgradeD_n.
public enum eUpgrade {
	enginePower,
	engineCooling,
	armor,
	handling,
	cannonAmmp20mm,
	cannonCooling,
}
