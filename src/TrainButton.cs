/*
 * Shows and sells one skill level of a pilot. Print fills the name, the skill title, and a
 * description ending in the skill's bonus percentage and price, and fades the button by level.
 * Click charges silver, raises the level, reprints and saves. The static pilot is shared by every
 * button and must be set before any is enabled, since OnEnable prints from it.
 */
using UnityEngine;

public class TrainButton : MonoBehaviour {
	public ePilotSkill skill;
	public TextMesh tn; // Element name
	public TextMesh tm; // Element make
	public TextMesh tmD; // Description
	public TextMesh tmP; // Price
	public static Pilot pilot;
	
	public void OnEnable() {
		Print();
	}

	public void Print() {
		if(tn != null) {
			tn.text = pilot.GetName();
		}
		int s = (int)skill;
		Renderer r = GetComponent<Renderer>();
		Color c = r.material.GetColor("_Color");
		int sk = pilot.skills[(int)skill];
		// Alpha is 0.2 per level, so level 5 is fully opaque.
		c.a = sk * 0.2f;
		r.material.SetColor("_Color",c);
		
		tm.text = Trl.Get("tSkill_" + s);
		tmD.text = Trl.Get("tSkill_" + s + "_D") + " ";

		int p = Price();
		// Once the skill is maxed and the price is 0, the price label's parent is hidden.
		tmP.transform.parent.gameObject.SetActive(p > 0);
		tmP.text = "" + p;

		int max = 0;
		switch(skill) {
			case ePilotSkill.fighterPilot:
				// Example: fighter pilot at level 2 shows 10 + 30 = 40%, and level 0 shows 0%.
				max = (sk > 0) ? 10 + (sk * 15) : 0;
				tmD.text = tmD.text + max + "%";
				break;
			case ePilotSkill.bomberPilot:
				max = (sk * 14);
				tmD.text = tmD.text + max + "%";
				break;
			case ePilotSkill.gunner:
				max = (sk > 0) ? 20 + (sk * 13) : 0;
				tmD.text = tmD.text + max + "%";
				break;
			case ePilotSkill.bombardier:
				max = (sk > 0) ? 7 + (sk * 12) : 0;
				tmD.text = tmD.text + max + "%";
				break;
		}

		tm.gameObject.SendMessage("TextChanged");
		tmD.gameObject.SendMessage("TextChanged");
	}
	
	public void Click() {
		// Level 5 is the top, where Price also returns 0.
		if(pilot.skills[(int)skill] > 4)
			return;
		int price = Price();
		// In tutorial step 54, a short balance is topped up by the price so the scripted purchase
		// goes through.
		if (Player.GetSilver () < price && Tutorial.GetStep ()==54) Player.AddSilver (price);

		if(Player.GetSilver() < price) {
			Radio.MessageBase("NoSilver");
			MessageBox.Show(Trl.Get("t_NoSilver"));
			return;
		}
		Player.AddSilver(-price);
		pilot.skills[(int)skill]++;
		Print();
		// play sound
		Radio.Message(eRadio.pilotTrained);
		Player.Save();
	}

	public int Price() {
		if(pilot.skills[(int)skill] > 4)
			return 0;
		int price = 0;
		if(pilot.skills[(int)skill] < 1)
			price = 200;
		else
			price = 20 + pilot.skills[(int)skill] * 20;
		// Each point of Player.skills[3] takes 5% off. For example, level 1 costs 20 + 20 = 40,
		// which becomes 36 with that skill at 2, and 18 after booster 4 halves it.
		price = (int)(price * ((100 - (Player.skills[3] * 5)) / 100f));
		if(Premium.HasBooster(4))
			price = (int)(price * 0.5f);
		return price;
	}
}
