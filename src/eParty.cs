/// <summary>
/// Lists parties, with none as the zero default, followed by friend and enemy.
/// </summary>
public enum eParty {
	none,
	friend,
	enemy,
}
