/// Spawn area types; num is "no area".
public enum eSpawnArea {
	town,
	road,
	water,
	waterEnemy,
	num,
}
