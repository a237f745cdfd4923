/// Checkbox states kept by MUI_data.
public enum eCheck {
	showRightSide,
}
