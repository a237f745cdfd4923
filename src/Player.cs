using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved state. Resources, nation, buildings and the nations bank live in PlayerPrefs;
/// the planes are loaded from PlayerPrefs on first use and written back by Save.
/// </summary>
public static class Player {
	public const string bankKey = "bankNationsExchangeGold";

	/// Building levels by eBuilding.
	public static int[] structures = { 1, 1, 1 };
	/// Pilots that one barracks level houses.
	public static int pilotsInBarrack = 5;

	static List<PlayerPlane> planes;

	/// Reads the planes and buildings from PlayerPrefs.
	public static void Load() {
		planes = new List<PlayerPlane>();
		foreach (string line in PlayerPrefs.GetString("planes").Split('\n'))
			if (line.Length > 0)
				planes.Add(PlayerPlane.FromSaveString(line));
		for (int i = 0; i < structures.Length; i++)
			structures[i] = PlayerPrefs.GetInt("structure_" + i, 1);
	}

	static List<PlayerPlane> Planes() {
		if (planes == null)
			Load();
		return planes;
	}

	public static void Save() {
		List<string> lines = new List<string>();
		foreach (PlayerPlane p in Planes())
			lines.Add(p.GetSaveString());
		PlayerPrefs.SetString("planes", string.Join("\n", lines));
		for (int i = 0; i < structures.Length; i++)
			PlayerPrefs.SetInt("structure_" + i, structures[i]);
		PlayerPrefs.Save();
	}

	public static void SaveImmediatelyAfterImportantChange() {
		Save();
	}

	public static bool HasRemovedAds() {
		return PlayerPrefs.GetInt("removedAds") == 1;
	}

	/// The player's nation, numbered as eNation.
	public static int GetNation() {
		return PlayerPrefs.GetInt("nation");
	}

	public static int GetGold() {
		return PlayerPrefs.GetInt("gold");
	}

	public static void AddGold(int gold) {
		PlayerPrefs.SetInt("gold", GetGold() + gold);
	}

	public static int GetSilver() {
		return PlayerPrefs.GetInt("silver");
	}

	public static void AddSilver(int silver) {
		PlayerPrefs.SetInt("silver", GetSilver() + silver);
	}

	public static void AddExp(int exp) {
		PlayerPrefs.SetInt("exp", PlayerPrefs.GetInt("exp") + exp);
	}

	public static PlayerPlane GetPlayerPlane(string prefabID) {
		foreach (PlayerPlane p in Planes())
			if (p.prefabID == prefabID)
				return p;
		return null;
	}

	public static void AddInAppPlayerPlane(string prefabID) {
		PlayerPlane p = new PlayerPlane(prefabID);
		p.fromIAP = true;
		Planes().Add(p);
	}

	public static void UpgradeStructure(eBuilding building) {
		Planes();
		structures[(int)building]++;
	}

	public static int GetBankNationsExchangeGold() {
		return PlayerPrefs.GetInt(bankKey);
	}

	public static void TransferGoldToBankNationsExchange(int gold) {
		AddGold(-gold);
		PlayerPrefs.SetInt(bankKey, GetBankNationsExchangeGold() + gold);
	}

	/// The bank keeps Premium.bankNationsExchangeCommisionPercent of what leaves it.
	public static void TransferGoldFromBankNationsExchange(int gold) {
		PlayerPrefs.SetInt(bankKey, GetBankNationsExchangeGold() - gold);
		AddGold(gold - gold * Premium.bankNationsExchangeCommisionPercent / 100);
	}
}
