/// A pilot's state; the number picks the translation key tPilotState_n.
public enum ePilotState {
	ready,
	inPlane,
	wounded,
}
