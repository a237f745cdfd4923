/*
 * Holds one pilot's name, face number, skill levels and wounded flag. Working out its state and
 * clearing its seats both go through the Player class's planes, and the portrait is loaded from
 * Resources by face number. GetSaveString and FromSaveString turn a pilot into one ';'-separated
 * line and back.
 */
using UnityEngine;

/// <summary>
/// A pilot of the player's barracks, or a recruit. Skills are 0-5 per ePilotSkill.
/// </summary>
[System.Serializable]
public class Pilot {
	public string name;
	/// Picture number: Resources PILOTS/Pilot_face.
	public int face;
	public int[] skills = new int[4];
	public bool wounded;

	public Pilot(string name, int face) {
		this.name = name;
		this.face = face;
	}

	public string GetName() {
		return name;
	}

	public bool IsWounded() {
		return wounded;
	}

	/// <summary>
	/// Wounded is checked before any seat, so a wounded pilot who is still seated reads as wounded.
	/// </summary>
	public ePilotState GetState() {
		if (wounded)
			return ePilotState.wounded;
		return Player.GetPlayerPlaneWithPilot(this) != null ? ePilotState.inPlane : ePilotState.ready;
	}

	public Material GetMaterial() {
		return Resources.Load("PILOTS/Pilot_" + face) as Material;
	}

	/// 100 gold, and 25 more per skill level.
	public int RecruitPrice() {
		// For example, skills 2,0,1,3 give 100 + 25 × 6 = 250.
		int price = 100;
		foreach (int s in skills)
			price += 25 * s;
		return price;
	}

	public void RemoveFromPlane() {
		// Seats hold pilot indices, with -1 marking an empty seat; this pilot's index is cleared
		// from every seat of every plane.
		int id = Player.GetPilotIndex(this);
		for (int i = 0; i < Player.GetPlanesCount(); i++) {
			PlayerPlane plane = Player.GetPlayerPlane(i);
			for (int seat = 0; seat < plane.pilots.Length; seat++)
				if (plane.pilots[seat] == id)
					plane.pilots[seat] = -1;
		}
	}

	public string GetSaveString() {
		// Produces name;face;skills;wounded, for example "Rookie;3;1,0,2,0;1".
		return name + ";" + face + ";" + string.Join(",", skills) + ";" + (wounded ? 1 : 0);
	}

	public static Pilot FromSaveString(string s) {
		string[] f = s.Split(';');
		Pilot p = new Pilot(f[0], int.Parse(f[1]));
		// The skills array takes whatever count was saved, not necessarily four.
		p.skills = System.Array.ConvertAll(f[2].Split(','), int.Parse);
		p.wounded = f[3] == "1";
		return p;
	}
}
