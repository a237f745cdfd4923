/// <summary>
/// Has the single value no, which is also the default.
/// </summary>
public enum eObjective {
	no,
}
