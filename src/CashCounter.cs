/// Amounts as shown: thousands apart, e.g. 12 345.
public static class CashCounter {
	public static string GetFormattedValue(int value) {
		return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture).Replace(',', ' ');
	}
}
