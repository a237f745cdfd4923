using System;
using UnityEngine;

/// <summary>
/// Premium state: boosters with their end time, tokens by kind, premium mode, the colour editor level.
/// Kept in PlayerPrefs.
/// </summary>
public static class Premium {
	/// Percent of the gold taken when it leaves the nations bank.
	public static int bankNationsExchangeCommisionPercent = 10;

	static long GetTicks(string key) {
		long ticks;
		long.TryParse(PlayerPrefs.GetString(key), out ticks);
		return ticks;
	}

	/// Adds the time to what is left of the period (or to now when it is over).
	static void Extend(string key, TimeSpan time) {
		long from = Math.Max(GetTicks(key), DateTime.UtcNow.Ticks);
		PlayerPrefs.SetString(key, (from + time.Ticks).ToString());
	}

	public static string GetTokenName(int tokenId) {
		return Trl.Get("tTokenName_" + tokenId);
	}

	public static string GetTokenDescription(int tokenId) {
		return Trl.Get("tTokenDesc_" + tokenId);
	}

	public static string GetTokenMaterialPath(int tokenId) {
		return "PREMIUM_SHOP/Premium_Shop_Token_" + tokenId;
	}

	public static void AddToken(eToken token) {
		PlayerPrefs.SetInt("token_" + (int)token, PlayerPrefs.GetInt("token_" + (int)token) + 1);
	}

	public static bool HasToken(eToken token) {
		return PlayerPrefs.GetInt("token_" + (int)token) > 0;
	}

	public static void RemoveToken(eToken token) {
		if (HasToken(token))
			PlayerPrefs.SetInt("token_" + (int)token, PlayerPrefs.GetInt("token_" + (int)token) - 1);
	}

	public static void AddBooster(eBooster booster, int minutes) {
		Extend("booster_" + (int)booster, TimeSpan.FromMinutes(minutes));
	}

	public static bool HasBooster(int booster) {
		return GetTicks("booster_" + booster) > DateTime.UtcNow.Ticks;
	}

	public static bool HasBooster(PremiumType type) {
		return HasBooster((int)type);
	}

	public static void AddPremiumModeDays(int days) {
		Extend("premiumModeEnd", TimeSpan.FromDays(days));
	}

	public static bool IsPremiumMode() {
		return GetTicks("premiumModeEnd") > DateTime.UtcNow.Ticks;
	}

	/// Whole days left, counting a started day.
	public static string GetPremiumModeText() {
		if (!IsPremiumMode())
			return Trl.Get("tPremiumModeOff");
		int days = (int)Math.Ceiling(TimeSpan.FromTicks(GetTicks("premiumModeEnd") - DateTime.UtcNow.Ticks).TotalDays);
		return Trl.GetFormat("tPremiumModeDaysLeftFormat", days.ToString());
	}

	/// All the gold of the nations bank goes to the player, with no commission.
	public static void WithdrawGoldFromTheBank() {
		Player.AddGold(Player.GetBankNationsExchangeGold());
		PlayerPrefs.SetInt(Player.bankKey, 0);
	}

	public static int GetColorEditorLevel() {
		return PlayerPrefs.GetInt("colorEditorLevel");
	}

	public static void SetColorEditorLevel(int level) {
		PlayerPrefs.SetInt("colorEditorLevel", level);
	}

	/// Counts the plane upgrades made.
	public static void MakeUpgrade() {
		PlayerPrefs.SetInt("upgradesMade", PlayerPrefs.GetInt("upgradesMade") + 1);
	}
}
