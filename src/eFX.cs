/// <summary>
/// Lists effect kinds, with none first, so it is the default zero value.
/// </summary>
public enum eFX {
	none,
	planeGroundExplosion,
	planeExplosion,
	waterBigExplosion,
}
