public static class IAPShopWindow {
	/// The shop tab an item is listed in; none is not listed.
	public enum eCategory {
		none,
		goldAndPremium,
		planes,
		boostersAndTokens,
	}
}
