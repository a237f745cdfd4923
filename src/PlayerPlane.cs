using UnityEngine;

/// <summary>
/// A plane the player owns. The planes' names and crews come from Resources/PlaneInfo
/// ("prefabID;name;short name;crew" a line).
/// </summary>
public class PlayerPlane {
	public string prefabID;
	public bool fromIAP;

	public PlayerPlane(string prefabID) {
		this.prefabID = prefabID;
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

	public string GetSaveString() {
		return prefabID + ";" + (fromIAP ? 1 : 0);
	}

	public static PlayerPlane FromSaveString(string s) {
		string[] f = s.Split(';');
		PlayerPlane p = new PlayerPlane(f[0]);
		p.fromIAP = f[1] == "1";
		return p;
	}
}
