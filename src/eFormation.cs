/// Rows of Squadron.aFormation.
public enum eFormation {
	line,
	column,
	vee,
	box,
}
