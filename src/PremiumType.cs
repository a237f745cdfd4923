/// Premium effects checked by the game, numbered as the boosters that give them.
public enum PremiumType {
	FullRepair = eBooster.surgeon,
}
