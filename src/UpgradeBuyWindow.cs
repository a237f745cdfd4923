/*
 * Buy window for one upgrade of the current player plane. OnEnable caches the plane's parts, and
 * SetUpgrade picks the upgrade, shows the window, hides the hangar and prints. Print sets the
 * progress alpha, buttons, price and the value the upgrade reaches. Click pays silver for levels 0
 * to 2 and gold from 3, and UpgradeByToken spends an upgrade token instead. Both then add the
 * level, print again and save.
 */
using UnityEngine;

public class UpgradeBuyWindow : MonoBehaviour {
	public eUpgrade upgrade;
	public Renderer icon;
	public Renderer progress;
	public TextMesh tm;
	public TextMesh tmD;
	public TextMesh tmP;
	public TextMesh tmPs;
	public GameObject hangarWindow;
	public GameObject buyForTokenButton;
	public GameObject buyButton;
	
	PlayerPlane playerPlane;
	PlaneBody planeBody;
	Hull hull;
	Cannon20mm canon20mm;
	
	public void OnEnable() {
		playerPlane = PlayerPlanes.playerPlane;
		if(playerPlane == null)
			return;
		planeBody = PlayerPlanes.currentPlane.GetComponent<PlaneBody>();
		hull = PlayerPlanes.currentPlane.GetComponent<Hull>();
		canon20mm = PlayerPlanes.currentPlane.GetComponent<Cannon20mm>();
		Print();
	}

	public void Print() {

		// buttons visibility
		bool canBuy = playerPlane.CanUpgrade((int)upgrade);
		
		// The token button needs a held token and a level still open, while the plain buy button
		// needs only the latter.
		buyForTokenButton.SetActive(Premium.HasToken(eToken.upgrade) && canBuy);
		buyButton.SetActive(canBuy);
		Debug.Log(canBuy + "->" + buyButton.activeSelf);

		int u = (int)upgrade;
		Color c = progress.material.GetColor("_Color");
		c.a = playerPlane.GetUpgrade((int)upgrade) * 0.2f;
		progress.material.SetColor("_Color", c);

		// A window without a title mesh stops once the progress bar is set.
		if(tm == null)
			return;
		int up = playerPlane.GetUpgrade((int)upgrade);
		
		tm.text = Trl.Get("tUpgrade_" + u);
		tmD.text = Trl.Get("tUpgradeD_" + u) + "\n";

		// Below level 3 silver is used and the gold price is 0, and from level 3 the reverse. Both
		// labels get the same number, but only the matching one is shown.
		int p = (UseGold()) ? PriceGold() : PriceSilver();
		tmP.text = "" + p;
		tmPs.text = "" + p;
		tmP.gameObject.SetActive(UseGold());
		tmPs.gameObject.SetActive(!tmP.gameObject.activeSelf);

		int max = 0, add = 0;
		// Once the upgrade can't be raised, no value line is added.
		if(playerPlane.CanUpgrade((int)upgrade)) {
			switch(upgrade) {
				case eUpgrade.enginePower:
					// For example, climbAngle 20 at level 2 reads 26° + 3°.
					add = 3;
					max = (int)(planeBody.climbAngle + (up * add));
					tmD.text = tmD.text + max + "° + " + add + "°";
					break;
				case eUpgrade.engineCooling:
					add = 1;
					max = (int)(planeBody.overdrive + (up * add));
					tmD.text = tmD.text + max + "s + " + add + "s";
					break;
				case eUpgrade.armor:
					// Armor plus level, times ten; for example, armor 1 at level 2 shows 30%.
					max = (int)((hull.armor + (up)) * 10);
					add = 10;
					tm.text = tm.text + " " + max + "%";
					tmD.text = tmD.text + Trl.Get("tNextUpgrade") + " +" + add + "%";
					break;
				case eUpgrade.handling:
					// The step is half the base turn speed; for example, turnSpeed 10 at level 2
					// reads 60°/s + 5°/s.
					add = (int)(0.5f * planeBody.turnSpeed);
					max = (int)(planeBody.turnSpeed * 5 + (up * add));
					tmD.text = tmD.text + max + "°/s + " + add + "°/s";
					break;
				case eUpgrade.cannonAmmp20mm:
					// Each level adds 30% of base ammo, truncated; for example, 100 rounds at
					// level 1 reads 130 + 30.
					add = (int)(canon20mm.ammo * 0.3f);
					max = (int)(canon20mm.ammo + (add * up));

					tmD.text = tmD.text + max + " + " + add  + "";
					break;
				case eUpgrade.cannonCooling:
					// Base firing time is series length times shot delay, plus one second per
					// level.
					max = (int) (planeBody.cannon.shotsInSeries*planeBody.cannon.shootDelay + up);
					add = 1;
					tmD.text = tmD.text + max + "s + " + add + "s";
					break;
			}
		}
		tmD.gameObject.SendMessage("TextChanged");
	}
	
	public void SetUpgrade(eUpgrade u, Material m) {
		upgrade = u;
		icon.material = m;
		this.gameObject.SetActive(true);
		hangarWindow.SetActive(false);
		Print();
	}
	
	public void Click() {
		if(!playerPlane.CanUpgrade((int)upgrade))
			return;
		if(upgrade == eUpgrade.cannonAmmp20mm && canon20mm == null)
			return;
		if(upgrade == eUpgrade.cannonCooling && planeBody.cannon == null)
			return;

		// Money is checked and taken before the level is added, so a refusal changes nothing.
		int price = 0;
		if(UseGold()) {
			price = PriceGold();
			if(Player.GetGold() < price) {
				Radio.MessageBase("NotEnoughGold");
				MessageBox.ShowGoldInApp(Trl.Get("t_NotEnoughGold"));
				return; 
			}
			Player.AddGold(-price);
		}
		else {
			price = PriceSilver();
			// In tutorial step 55, short silver is topped up so the scripted upgrade can be
			// bought.
			if (Player.GetSilver () < price && Tutorial.GetStep ()==55) Player.AddSilver (price);
		 
			if(Player.GetSilver() < price) {
				Radio.MessageBase("NoSilver");
				MessageBox.Show(Trl.Get("t_NoSilver"));
				return;
			}
			Player.AddSilver(-price);
		}

		playerPlane.AddUpgrade((int)upgrade);
		Radio.Message(eRadio.planeUpgraded);
		Print();
		Premium.MakeUpgrade();
		Player.Save();
	}
	
	public void UpgradeByToken() {
		if(!playerPlane.CanUpgrade((int)upgrade))
			return;
		if(upgrade == eUpgrade.cannonAmmp20mm && canon20mm == null)
			return;
		if(upgrade == eUpgrade.cannonCooling && planeBody.cannon == null)
			return;
		
		Premium.RemoveToken(eToken.upgrade);
		
		playerPlane.AddUpgrade((int)upgrade);
		Radio.Message(eRadio.planeUpgraded);
		Print();
		Premium.MakeUpgrade();
		Player.Save();
	}

	public bool UseGold() {
		return (playerPlane.GetUpgrade((int)upgrade) > 2);
	}

	/// <summary>
	/// Gold is 5 per current level, so level 3 costs 15 and level 4 costs 20, halved with booster 2
	/// and truncated.
	/// </summary>
	public int PriceGold() {
		if(playerPlane.GetUpgrade((int)upgrade) < 3)
			return 0;
		float boost = 1f;
		if(Premium.HasBooster(2))
			boost = 0.5f;
		return (int)(playerPlane.GetUpgrade((int)upgrade) * 5 * boost);
	}
	/// <summary>
	/// Silver is 50 plus 20 per level, giving 50, 70 and 90 for levels 0 to 2, halved with booster
	/// 2.
	/// </summary>
	public int PriceSilver() {
		if(playerPlane.GetUpgrade((int)upgrade) > 2)
			return 0;
		float boost = 1f;
		if(Premium.HasBooster(2))
			boost = 0.5f;
		return (int)((50 + playerPlane.GetUpgrade((int)upgrade) * 20) * boost);
	}
}
