using System;
using UnityEngine;

/// <summary>
/// A plane the player owns: its state, crew seats, upgrades and paint. The planes' names and crews
/// come from Resources/PlaneInfo ("prefabID;name;short name;crew" a line).
/// </summary>
public class PlayerPlane {
	public string prefabID;
	public bool fromIAP;
	/// 0 in the hangar, 1 ready for the mission, 2 damaged.
	public int state;
	/// Damage in percent; repairing costs 5 silver a point.
	public int damage;
	/// Paint preset, or -1 for the custom colorSetup.
	public int colorID;
	public PlaneColorSetup colorSetup;
	/// Pilot id per seat, -1 for an empty seat.
	public int[] pilots;
	int[] upgrades = new int[6];

	public PlayerPlane(string prefabID) {
		this.prefabID = prefabID;
		pilots = new int[GetPilotsCount(prefabID)];
		for (int i = 0; i < pilots.Length; i++)
			pilots[i] = -1;
	}

	static string[] Info(string prefabID) {
		TextAsset file = Resources.Load("PlaneInfo") as TextAsset;
		foreach (string line in file.text.Split('\n')) {
			string[] f = line.TrimEnd('\r').Split(';');
			if (f[0] == prefabID)
				return f;
		}
		Debug.LogError("No plane info for " + prefabID);
		return new string[] { prefabID, prefabID, prefabID, "1" };
	}

	public static string GetName(string prefabID) {
		return Info(prefabID)[1];
	}

	public static string GetNameShort(string prefabID) {
		return Info(prefabID)[2];
	}

	/// Crew size.
	public static int GetPilotsCount(string prefabID) {
		return int.Parse(Info(prefabID)[3]);
	}

	public string GetNameShort() {
		return GetNameShort(prefabID);
	}

	public void SetPilot(int seat, int pilotId) {
		pilots[seat] = pilotId;
	}

	public int GetPilotID(int seat) {
		return pilots[seat];
	}

	public bool HasPilots() {
		return Array.Exists(pilots, id => id >= 0);
	}

	public int RepairCost() {
		return damage * 5;
	}

	/// Upgrade level, 0-5.
	public int GetUpgrade(int upgrade) {
		return upgrades[upgrade];
	}

	public bool CanUpgrade(int upgrade) {
		return upgrades[upgrade] < 5;
	}

	public void AddUpgrade(int upgrade) {
		if (CanUpgrade(upgrade))
			upgrades[upgrade]++;
	}

	public string GetSaveString() {
		return prefabID + ";" + (fromIAP ? 1 : 0) + ";" + state + ";" + damage + ";" + colorID + ";"
			+ string.Join(",", pilots) + ";" + string.Join(",", upgrades) + ";" + (colorSetup != null ? colorSetup.GetSaveString() : "");
	}

	public static PlayerPlane FromSaveString(string s) {
		string[] f = s.Split(';');
		PlayerPlane p = new PlayerPlane(f[0]);
		p.fromIAP = f[1] == "1";
		p.state = int.Parse(f[2]);
		p.damage = int.Parse(f[3]);
		p.colorID = int.Parse(f[4]);
		p.pilots = Array.ConvertAll(f[5].Split(','), int.Parse);
		p.upgrades = Array.ConvertAll(f[6].Split(','), int.Parse);
		if (f[7].Length > 0) {
			p.colorSetup = new PlaneColorSetup();
			p.colorSetup.LoadFromString(f[7]);
		}
		return p;
	}
}
