/// Tokens; Premium's token names, descriptions and icons take these numbers.
public enum eToken {
	fixAll,
	doubleSilver,
	upgrade,
	doubleFuel,
	learnSkill,
	healAll,
	usePlane1,
	usePlane2,
	usePlane3,
	usePlane4,
	doubleGold,
	callBombers = 41,
	callFighters = 42,
}
