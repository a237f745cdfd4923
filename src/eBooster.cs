/// Boosters; Premium.HasBooster(int) takes these numbers (1 planes, 2 upgrades, 4 training cheaper).
public enum eBooster {
	merchant = 1,
	mechanic = 2,
	surgeon = 3,
	coach = 4,
	builder = 5,
	officer = 6,
	econom = 7,
}
