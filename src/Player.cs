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

	/// Player-level skills; skills[3] cuts training prices by 5% a point.
	public static int[] skills = new int[4];
	public static int finishedMissions;

	static List<PlayerPlane> planes;
	static List<Pilot> pilotList;

	/// Reads the planes, pilots, buildings and skills from PlayerPrefs.
	public static void Load() {
		planes = new List<PlayerPlane>();
		foreach (string line in PlayerPrefs.GetString("planes").Split('\n'))
			if (line.Length > 0)
				planes.Add(PlayerPlane.FromSaveString(line));
		pilotList = new List<Pilot>();
		foreach (string line in PlayerPrefs.GetString("pilots").Split('\n'))
			if (line.Length > 0)
				pilotList.Add(Pilot.FromSaveString(line));
		for (int i = 0; i < structures.Length; i++)
			structures[i] = PlayerPrefs.GetInt("structure_" + i, 1);
		for (int i = 0; i < skills.Length; i++)
			skills[i] = PlayerPrefs.GetInt("skill_" + i);
		finishedMissions = PlayerPrefs.GetInt("finishedMissions");
	}

	/// The pilots of the barracks; a pilot's index here is its id.
	public static List<Pilot> pilots {
		get {
			Planes();
			return pilotList;
		}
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
		lines.Clear();
		foreach (Pilot p in pilots)
			lines.Add(p.GetSaveString());
		PlayerPrefs.SetString("pilots", string.Join("\n", lines));
		for (int i = 0; i < structures.Length; i++)
			PlayerPrefs.SetInt("structure_" + i, structures[i]);
		for (int i = 0; i < skills.Length; i++)
			PlayerPrefs.SetInt("skill_" + i, skills[i]);
		PlayerPrefs.SetInt("finishedMissions", finishedMissions);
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

	public static PlayerPlane GetPlayerPlane(int index) {
		return Planes()[index];
	}

	/// The owned plane of a shop plane prefab, or null.
	public static PlayerPlane GetPlayerPlane(GameObject shopPlanePrefab) {
		return GetPlayerPlane(shopPlanePrefab.name);
	}

	public static int GetPlanesCount() {
		return Planes().Count;
	}

	public static PlayerPlane GetPlayerPlaneWithPilot(Pilot pilot) {
		int id = GetPilotIndex(pilot);
		foreach (PlayerPlane p in Planes())
			if (id >= 0 && System.Array.IndexOf(p.pilots, id) >= 0)
				return p;
		return null;
	}

	public static int GetPilotsCount() {
		return pilots.Count;
	}

	public static void AddPilot(Pilot pilot) {
		pilots.Add(pilot);
	}

	public static int GetPilotIndex(Pilot pilot) {
		return pilots.IndexOf(pilot);
	}

	/// The pilot with this id, or null for an empty seat (-1).
	public static Pilot GetPilot(int id) {
		return id >= 0 && id < pilots.Count ? pilots[id] : null;
	}

	public static void HealAll() {
		foreach (Pilot p in pilots)
			p.wounded = false;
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
