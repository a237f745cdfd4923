/// The player's nations, in the order of Player.GetNation(); num is the count and the "none" marker.
public enum eNation {
	en,
	ger,
	rus,
	num,
}
