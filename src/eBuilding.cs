/// The base's buildings, indexes of Player.structures.
public enum eBuilding {
	hangar = 1,
	barracks = 2,
}
