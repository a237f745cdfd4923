/// <summary>
/// Lists task kinds, with none as the zero default value.
/// </summary>
public enum eTask {
	none,
	ignoreFriend,
	destroyEnemy,
	protectFriend,
}
