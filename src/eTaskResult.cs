/// <summary>
/// Lists task outcomes: none as the zero default, then completed or failed.
/// </summary>
public enum eTaskResult {
	none,
	completed,
	failed,
}
