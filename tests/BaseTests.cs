/*
 * Each test starts from Base.Fresh, builds only the objects a base screen needs with Host.Make,
 * and often keeps them inactive until their fields are wired. It then drives the screen with
 * clicks, messages, frames and changes to currency, boosters and tutorial steps, and checks texts,
 * activity and player state. The Tags helpers run one 0.02-second frame before collecting
 * children, so that a list rebuilt during the frame is seen. Several tests also show that once
 * enough tutorial steps are done, a purchase that costs nothing goes through.
 */
using UnityEngine;
using Xunit;

public class BaseTests {
	/// <summary>
	/// Builds an inactive tag with its four texts and four progress bars spaced 0.5 apart on x;
	/// because the template stays inactive, GetComponentsInChildren never counts it, which is why
	/// the list reads as empty after the only recruit is hired.
	/// </summary>
	static PilotInfoTag TagTemplate(Transform parent) {
		GameObject t = Host.Make("Tag", parent);
		t.SetActive(false);
		t.AddComponent<Renderer>();
		PilotInfoTag tag = t.AddComponent<PilotInfoTag>();
		tag.tmN = Base.Text("N", t.transform);
		tag.tmA = Base.Text("A", t.transform);
		tag.tmP = Base.Text("P", t.transform);
		tag.tmB = Base.Text("B", t.transform);
		tag.progress = new Renderer[4];
		for (int i = 0; i < 4; i++) {
			tag.progress[i] = Host.Make("Bar" + i, t.transform).AddComponent<Renderer>();
			tag.progress[i].transform.localPosition = new Vector3(i * 0.5f, 0, 0);
		}
		return tag;
	}

	/// <summary>
	/// The window is created inactive so that tagTemplate and mode are assigned before the menu's
	/// enable handling runs on SetActive(true).
	/// </summary>
	static MenuPilots Menu(int mode) {
		GameObject wnd = Host.Make("Pilots");
		wnd.SetActive(false);
		MenuPilots menu = wnd.AddComponent<MenuPilots>();
		menu.tagTemplate = TagTemplate(wnd.transform);
		menu.mode = mode;
		return menu;
	}

	static PilotInfoTag[] Tags(MenuPilots m) {
		EngineLoop.Frame(0.02f);
		return m.GetComponentsInChildren<PilotInfoTag>();
	}

	/// <summary>
	/// Advances the tutorial by n finished steps, so Steps(57) moves it 57 steps forward from its
	/// current step.
	/// </summary>
	static void Steps(int n) { for (int i = 0; i < n; i++) Tutorial.StepFinished(); }

	[Fact]
	public void RecruitPaysGoldWithinBarracksCapacity() {
		Base.Fresh();
		// In mode 2 the list shows menu.recruits, and each tag carries a price and a Recruit
		// button.
		MenuPilots menu = Menu(2);
		Pilot rookie = new Pilot("Rookie", 1);
		rookie.skills[0] = 2;
		menu.recruits.Add(rookie);
		menu.gameObject.SetActive(true);
		PilotInfoTag tag = Tags(menu)[0];
		Assert.Equal("150", tag.tmP.text);
		Assert.Equal("Recruit", tag.tmB.text);
		// For a rookie whose only skill is skills[0] = 2, the first bar is drawn at alpha 0.4 and
		// the second bar is hidden.
		Assert.Equal(0.4f, tag.progress[0].material.GetColor("_Color").a, 3);
		Assert.False(tag.progress[1].gameObject.activeSelf);
		// With no gold the click only shows a message, and the dialog's second button is active.
		tag.Click();
		Assert.Equal("Not enough gold.", Base.Shown());
		Assert.True(Base.dialog.button[1].activeSelf);

		// With 200 gold and a price of 150, hiring leaves 50; the rookie becomes pilot 0 and drops
		// out of the list.
		Player.AddGold(200);
		tag.Click();
		Assert.Equal(50, Player.GetGold());
		Assert.Same(rookie, Player.GetPilot(0));
		Assert.Empty(Tags(menu));

		Pilot second = new Pilot("Second", 2);
		menu.recruits.Add(second);
		menu.UpdatePilotsList(false);
		// With structures[2] at 0 the barracks are full, so even 500 gold cannot hire.
		Player.structures[2] = 0;
		Player.AddGold(500);
		Tags(menu)[0].Click();
		Assert.Equal("The barracks are full.", Base.Shown());
		Player.structures[2] = 1;
		// Adding minus the current balance sets gold to exactly 0. After 57 tutorial steps the
		// hire still succeeds: the pilot count goes to 2 and gold stays at 0.
		Player.AddGold(-Player.GetGold());
		Steps(57);
		Tags(menu)[0].Click();
		Assert.Equal(2, Player.GetPilotsCount());
		Assert.Equal(0, Player.GetGold());

		// Once a scroll exists under the menu, rebuilding the list with six recruits sets its
		// height to two tag distances.
		MUI_Scroll scroll = Host.Make("Scroll", menu.transform).AddComponent<MUI_Scroll>();
		for (int i = 0; i < 6; i++) menu.recruits.Add(new Pilot("R" + i, 0));
		menu.UpdatePilotsList(false);
		Assert.Equal(2 * menu.tagDistance, scroll.size.y, 3);
	}

	[Fact]
	public void TrainRaisesSkillForSilver() {
		Base.Fresh();
		// skills[2] is the gunner skill that this button trains; it starts at level 2 here.
		Pilot p = new Pilot("Ace", 0);
		p.skills[2] = 2;
		Player.AddPilot(p);
		TrainButton.pilot = p;
		GameObject b = Host.Make("Gunner");
		b.SetActive(false);
		b.AddComponent<Renderer>().material = new Material();
		TrainButton t = b.AddComponent<TrainButton>();
		t.skill = ePilotSkill.gunner;
		t.tm = Base.Text("Name", b.transform);
		t.tmD = Base.Text("Desc", b.transform);
		// The price text sits under its own PriceBox object, so the test can check that the box is
		// hidden once the skill is at its top level.
		t.tmP = Base.Text("Price", Host.Make("PriceBox").transform);
		b.SetActive(true);
		Assert.Equal("Gunner", t.tm.text);
		Assert.Equal("Gunner accuracy: 46%", t.tmD.text);
		Assert.Equal("60", t.tmP.text);
		t.Click();
		Assert.Equal("Not enough silver.", Base.Shown());
		// With 100 silver the 60 price is paid, leaving 40; the skill goes to 3 and the next price
		// is 80.
		Player.AddSilver(100);
		t.Click();
		Assert.Equal(40, Player.GetSilver());
		Assert.Equal(3, p.skills[2]);
		Assert.Equal("80", t.tmP.text);
		// Player.skills[3] at 2 lowers that 80 to 72; with it cleared, a coach booster halves it
		// to 40.
		Player.skills[3] = 2;
		Assert.Equal(72, t.Price());
		Player.skills[3] = 0;
		Premium.AddBooster(eBooster.coach, 60);
		Assert.Equal(40, t.Price());

		Player.AddSilver(-40);
		// At silver 0, after 54 more tutorial steps, the click still raises the skill to 4.
		Steps(54);
		t.Click();
		Assert.Equal(4, p.skills[2]);
		Player.AddSilver(50);
		// Paying for level 5 hides the price box, and a further click leaves the skill at 5.
		t.Click();
		Assert.Equal(5, p.skills[2]);
		Assert.False(t.tmP.transform.parent.gameObject.activeSelf);
		t.Click();
		Assert.Equal(5, p.skills[2]);
	}

	[Fact]
	public void SeatPilotFromPlaneSeatButtons() {
		Base.Fresh();
		// The plane has three seats, one for each listed skill, and pilot 0 is placed with
		// SetPilot(1, 0).
		GameObject plane = Base.Plane("Eb__Blenheim", 100, ePilotSkill.fighterPilot, ePilotSkill.gunner, ePilotSkill.bombardier);
		PlayerPlane pp = Base.Own("Eb__Blenheim");
		Pilot a = new Pilot("A", 0), b = new Pilot("B", 1);
		a.skills[0] = a.skills[1] = 1;
		Player.AddPilot(a);
		Player.AddPilot(b);
		pp.SetPilot(1, 0);
		PlayerPlanes.playerPlane = pp;
		PlayerPlanes.currentPlane = plane;
		GameObject seats = Host.Make("Seats");
		seats.SetActive(false);
		GameObject icon = Host.Make("SeatIcon");
		icon.AddComponent<Renderer>();
		PilotButton pb = icon.AddComponent<PilotButton>();
		pb.icon = Host.Make("Skill", icon.transform).AddComponent<Renderer>();
		pb.hand = Host.Make("Hand", icon.transform);
		seats.AddComponent<PilotsInPlane>().icon = icon;
		seats.SetActive(true);
		// Two frames let PilotsInPlane build one button per seat from its icon template.
		Host.Frames(2);
		PilotButton[] buttons = seats.GetComponentsInChildren<PilotButton>();
		Assert.Equal(3, buttons.Length);
		// The first seat's skill icon is offset to 0.75 on y, and only the first button shows its
		// hand.
		Assert.Equal(0.75f, buttons[0].icon.material.mainTextureOffset.y);
		Assert.True(buttons[0].hand.activeSelf);
		Assert.False(buttons[1].hand.activeSelf);
		// Clicking the third seat and then the first tag moves pilot 0 to seat 2, empties seat 1
		// and closes the menu.
		buttons[2].Click();

		MenuPilots menu = Menu(0);
		menu.gameObject.SetActive(true);
		PilotInfoTag[] tags = Tags(menu);
		Assert.Equal("Blenheim", tags[0].tmA.text);
		tags[0].Click();
		// After the click, the first progress bar of the first tag sits at x = 0.5.
		Assert.Equal(0.5f, tags[0].progress[0].transform.localPosition.x, 3);
		Assert.Equal(0, pp.GetPilotID(2));
		Assert.Equal(-1, pp.GetPilotID(1));
		Assert.False(menu.gameObject.activeSelf);

		// Pilot B is wounded, so clicking B's tag changes no seat and the menu stays open.
		b.wounded = true;
		menu.gameObject.SetActive(true);
		Tags(menu)[1].Click();
		Assert.Equal(0, pp.GetPilotID(2));
		Assert.True(menu.gameObject.activeSelf);
	}

	[Fact]
	public void NurseReportsWoundedOrSurgeonHealsAll() {
		Base.Fresh();
		// With the tutorial 100 steps ahead, two wounded pilots and one fit one, no message has
		// appeared after 15 frames of 0.1 s (1.5 s). After 10 more frames (2.5 s in all) the
		// nurse's message and radio log appear.
		Steps(100);
		Host.Make("Fade").AddComponent<Fade>();
		Pilot w1 = new Pilot("W1", 0), w2 = new Pilot("W2", 1);
		w1.wounded = w2.wounded = true;
		Player.AddPilot(w1);
		Player.AddPilot(w2);
		Player.AddPilot(new Pilot("Fit", 2));
		Host.Make("Nurse").AddComponent<Nurse>();
		Host.Frames(15, 0.1f);
		Assert.Null(Base.Shown());
		Host.Frames(10, 0.1f);
		Assert.Equal("Several of your pilots are wounded.", Base.Shown());
		Assert.Contains("Radio: NursePilotsWounded", EngineLoop.Logged);
		Assert.Equal(2, Nurse.GetWoundedPilotsCount());

		// The dialog is closed before a second nurse runs with a surgeon booster; within 1.5 s it
		// reports that all pilots are healed and the wounded count drops to 0.
		Base.dialog.gameObject.SetActive(false);
		Premium.AddBooster(eBooster.surgeon, 60);
		Host.Make("Nurse").AddComponent<Nurse>();
		Host.Frames(15, 0.1f);
		Assert.Equal("The surgeon has healed all your pilots.", Base.Shown());
		Assert.Equal(0, Nurse.GetWoundedPilotsCount());
	}

	[Fact]
	public void HangarListShowsNationPlanesAndOpensThem() {
		Base.Fresh();
		GameObject spit = Base.Plane("Es__Spitfire", 1000), blen = Base.Plane("Eb__Blenheim", 3001);
		// The bone's parent is placed at (3, 0, 5), and the Blenheim's main bone inherits that
		// position, which the hangar shadow later follows.
		GameObject bone = Host.Make("Bone", Host.Make("BoneParent").transform);
		bone.transform.parent.position = new Vector3(3, 0, 5);
		blen.GetComponent<PlaneBody>().mainBone = bone.transform;
		Base.Hangar(spit, blen, Base.Plane("Es__Hurricane", 800), Base.Plane("Gs__Bf109", 900));
		// Recorders on the root and the window collect the messages they receive, to show where
		// each tag click is routed.
		Recorder root = Host.Make("Root").AddComponent<Recorder>();
		Recorder window = Host.Make("Window", root.transform).AddComponent<Recorder>();
		GameObject list = Host.Make("List", window.transform);
		GameObject tagGO = Host.Make("Tag", list.transform);
		PlaneTagBase tag = tagGO.AddComponent<PlaneTagBase>();
		tag.tn = Base.Text("N", tagGO.transform);
		tag.tp = Base.Text("P", tagGO.transform);
		tag.ts = Base.Text("S", tagGO.transform);
		tag.portrait = Host.Make("Portrait", tagGO.transform).AddComponent<Renderer>();
		PlanesListBase planes = list.AddComponent<PlanesListBase>();
		planes.planeTag = tagGO;
		Renderer shadow = Host.Make("Shadow").AddComponent<Renderer>();
		// The shadow starts hidden and is shown once a plane is opened.
		shadow.enabled = false;
		shadow.gameObject.AddComponent<PlaneShadowHangar>();
		Host.Frames(12);
		PlaneTagBase[] tags = list.GetComponentsInChildren<PlaneTagBase>();
		// Of the four hangar planes only two get tags, and the second tag shows "Free".
		Assert.Equal(2, tags.Length);
		Assert.Equal("Free", tags[1].tp.text);

		// Owning the Spitfire and adding a merchant booster, then re-enabling the list, rebuilds
		// the tags. The owned plane hides its price and reads "No pilots", while the Blenheim's
		// price reads 1500.
		PlayerPlane owned = Base.Own("Es__Spitfire");
		Premium.AddBooster(eBooster.merchant, 60);
		list.SetActive(false);
		list.SetActive(true);
		tags = Tags(list);
		Assert.Equal("Blenheim", tags[1].tn.text);
		Assert.Equal("1500", tags[1].tp.text);
		Assert.False(tags[0].tp.gameObject.activeSelf);
		Assert.Equal("No pilots", tags[0].ts.text);
		// An owned plane in state 2 with damage 10 and a seated pilot reads "Damaged, repair 50".
		owned.state = 2;
		owned.damage = 10;
		owned.SetPilot(0, 0);
		tags[0].SetPlane(owned, spit);
		Assert.Equal("Damaged, repair 50", tags[0].ts.text);

		// Opening a plane that is not owned sets currentPlane, clears playerPlane and sends
		// "Click" to the window; opening the owned plane sets playerPlane and sends "Click" to the
		// root.
		tags[1].Click();
		Assert.Equal("Eb__Blenheim", PlayerPlanes.currentPlane.name);
		Assert.Null(PlayerPlanes.playerPlane);
		Assert.Equal(new[] { "Click" }, window.got);
		Host.Frames(3);
		Assert.True(shadow.enabled);
		// Three frames later the shadow is shown at x and z of the bone, (3, 5), at height 20.05.
		Assert.Equal(new Vector3(3, 20.05f, 5), shadow.transform.position);
		tags[0].Click();
		Assert.Same(owned, PlayerPlanes.playerPlane);
		Assert.Equal(new[] { "Click" }, root.got);

		// An in-app plane adds a third tag once the list is rebuilt.
		Player.AddInAppPlayerPlane("Eb__Mosquito");
		list.SetActive(false);
		list.SetActive(true);
		Assert.Equal(3, Tags(list).Length);
	}

	static PlaneTagBase[] Tags(GameObject list) {
		EngineLoop.Frame(0.02f);
		return list.GetComponentsInChildren<PlaneTagBase>();
	}

	[Fact]
	public void UpgradePaysSilverThenGoldOrToken() {
		Base.Fresh();
		// The Spitfire has a 20 mm cannon, so the list shows the 20 mm button but not the general
		// cannon button, and the cannon-cooling upgrade does not open the window.
		GameObject plane = Base.Plane("Es__Spitfire", 1000, ePilotSkill.fighterPilot);
		plane.GetComponent<PlaneBody>().climbAngle = 20;
		plane.AddComponent<Hull>().armor = 2;
		plane.AddComponent<Cannon20mm>();
		PlayerPlanes.playerPlane = Base.Own("Es__Spitfire");
		PlayerPlanes.currentPlane = plane;
		GameObject winGO = Host.Make("BuyWindow");
		winGO.SetActive(false);
		UpgradeBuyWindow win = winGO.AddComponent<UpgradeBuyWindow>();
		win.icon = Host.Make("Icon", winGO.transform).AddComponent<Renderer>();
		win.progress = Host.Make("Progress", winGO.transform).AddComponent<Renderer>();
		win.progress.material = new Material();
		win.tm = Base.Text("Name", winGO.transform);
		win.tmD = Base.Text("Desc", winGO.transform);
		win.tmP = Base.Text("Gold", winGO.transform);
		win.tmPs = Base.Text("Silver", winGO.transform);
		win.hangarWindow = Host.Make("HangarWindow");
		win.buyForTokenButton = Host.Make("TokenButton");
		win.buyButton = Host.Make("BuyButton");
		GameObject listGO = Host.Make("Upgrades");
		UpgradesList list = listGO.AddComponent<UpgradesList>();
		list.button20mm = Host.Make("20mm");
		list.buttonCannon = Host.Make("Cannon");
		UpgradeButton[] buttons = new UpgradeButton[2];
		eUpgrade[] kinds = { eUpgrade.enginePower, eUpgrade.cannonCooling };
		for (int i = 0; i < 2; i++) {
			GameObject b = Host.Make("Upgrade" + i, listGO.transform);
			b.AddComponent<Renderer>().material = new Material();
			buttons[i] = b.AddComponent<UpgradeButton>();
			buttons[i].upgrade = kinds[i];
			buttons[i].icon = b.GetComponent<Renderer>();
			buttons[i].buyWindow = win;
		}
		EngineLoop.Frame(0.02f);
		Assert.True(list.button20mm.activeSelf);
		Assert.False(list.buttonCannon.activeSelf);
		buttons[1].Click();
		Assert.False(winGO.activeSelf);
		// Engine power opens the buy window and hides the hangar window. It shows the climb angle
		// gain of 3 degrees and a silver price of 50, with no gold price.
		buttons[0].Click();
		Assert.True(winGO.activeSelf);
		Assert.False(win.hangarWindow.activeSelf);
		Assert.Equal("Engine power", win.tm.text);
		Assert.Equal("Climb angle\n20° + 3°", win.tmD.text);
		Assert.Equal("50", win.tmPs.text);
		Assert.False(win.tmP.gameObject.activeSelf);

		// At 0 silver the click fails; 50 silver buys level 1. After 55 tutorial steps the next
		// level is bought with silver still at 0.
		win.Click();
		Assert.Equal("Not enough silver.", Base.Shown());
		Player.AddSilver(50);
		win.Click();
		Steps(55);
		win.Click();
		Assert.Equal(2, PlayerPlanes.playerPlane.GetUpgrade(0));
		Assert.Equal(0, Player.GetSilver());
		// A mechanic booster makes the next silver price 45. Paying it buys level 3, after which
		// the price switches to 7 gold.
		Premium.AddBooster(eBooster.mechanic, 60);
		Assert.Equal(45, win.PriceSilver());
		Player.AddSilver(45);
		win.Click();
		Assert.Equal("7", win.tmP.text);
		Assert.True(win.tmP.gameObject.activeSelf);
		win.Click();
		Assert.Equal("Not enough gold.", Base.Shown());
		Player.AddGold(7);
		win.Click();
		Assert.Equal(4, PlayerPlanes.playerPlane.GetUpgrade(0));
		// An upgrade token buys the last level without currency; the token is used up, the buy
		// button is hidden and the upgrade icon is drawn at full alpha.
		Premium.AddToken(eToken.upgrade);
		win.UpgradeByToken();
		Assert.Equal(5, PlayerPlanes.playerPlane.GetUpgrade(0));
		Assert.False(Premium.HasToken(eToken.upgrade));
		Assert.False(win.buyButton.activeSelf);
		buttons[0].UpdatePlane();
		Assert.Equal(1f, buttons[0].GetComponent<Renderer>().material.GetColor("_Color").a, 3);

		buttons[1].transform.parent = null;
		GameObject blen = Base.Plane("Eb__Blenheim", 100, ePilotSkill.fighterPilot);
		blen.GetComponent<PlaneBody>().cannon = blen.AddComponent<Cannon>();
		PlayerPlanes.playerPlane = Base.Own("Eb__Blenheim");
		PlayerPlanes.currentPlane = blen;
		// With the Blenheim's Cannon as the current plane and one frame run, the cannon-cooling
		// button now opens the window.
		winGO.SetActive(false);
		EngineLoop.Frame(0.02f);
		buttons[1].Click();
		Assert.True(winGO.activeSelf);
	}

	[Fact]
	public void PaintSwatchesChangePlaneSetup() {
		Base.Fresh();
		GameObject plane = Base.Plane("Es__Spitfire", 1000);
		PlayerPlane pp = Base.Own("Es__Spitfire");
		pp.colorID = 1;
		PlayerPlanes.playerPlane = pp;
		PlayerPlanes.currentPlane = plane;
		GameObject swatch = Host.Make("Swatch");
		swatch.AddComponent<PaintButton>().icon = swatch.AddComponent<Renderer>();
		GameObject paintGO = Host.Make("Paint");
		paintGO.SetActive(false);
		PaintDecalList paint = paintGO.AddComponent<PaintDecalList>();
		paint.helpText = Host.Make("Help");
		paint.prefab = swatch;
		// Each decals entry is a comma-separated list. SetID(0) followed by a frame builds eight
		// swatches.
		paint.decals = new[] { "1,2", "3,4", "5,6,7,8,9,10,11" };
		paintGO.SetActive(true);
		EngineLoop.Frame(0.02f);
		PaintDecalList.SetID(0);
		EngineLoop.Frame(0.02f);
		PaintButton[] swatches = paint.GetComponentsInChildren<PaintButton>();
		Assert.Equal(8, swatches.Length);
		// Swatch 1 leaves the plane without a custom setup. Swatch 0 creates one whose slot 0 is
		// colour 7 of list A and whose slot 2 comes from preset 1, sets colorID to -1 and repaints
		// the plane's _Color0.
		swatches[1].gameObject.SendMessage("Click");
		Assert.Null(pp.colorSetup);
		swatches[0].gameObject.SendMessage("Click");
		Color c = ColorsList.GetListA()[7];
		Assert.Equal(c, pp.colorSetup.colors[0]);
		Assert.Equal(AirplaneMaterialManager.GetSetupByID(1).colors[2], pp.colorSetup.colors[2]);
		Assert.Equal(-1, pp.colorID);
		Assert.Equal(c, plane.GetComponent<Renderer>().material.GetColor("_Color0"));

		// Under ID 6 the first swatch sets texAid to 4. Under ID 8 swatch 6 sets decal 0 to id 5,
		// and swatch 0 then leaves it at 5.
		PaintDecalList.SetID(6);
		EngineLoop.Frame(0.02f);
		paint.GetComponentsInChildren<PaintButton>()[0].gameObject.SendMessage("Click");
		Assert.Equal(4, pp.colorSetup.texAid);
		PaintDecalList.SetID(8);
		EngineLoop.Frame(0.02f);
		swatches = paint.GetComponentsInChildren<PaintButton>();
		swatches[6].gameObject.SendMessage("Click");
		Assert.Equal(5, pp.colorSetup.decals[0].id);
		swatches[0].gameObject.SendMessage("Click");
		Assert.Equal(5, pp.colorSetup.decals[0].id);

		PlaneColorSetup copy = new PlaneColorSetup();
		// Loading a save string and writing it out again must give the same string.
		copy.LoadFromString(pp.colorSetup.GetSaveString());
		Assert.Equal(pp.colorSetup.GetSaveString(), copy.GetSaveString());
	}

	[Fact]
	public void ColorEditorUnlockedOncePerLevel() {
		Base.Fresh();
		GameObject lockIcon = Host.Make("LockIcon");
		GameObject u = Host.Make("Unlock");
		UnlockColorEditor unlock = u.AddComponent<UnlockColorEditor>();
		unlock.level = 2;
		unlock.deleteIfPurchased = lockIcon;
		u.SendMessage("Click");
		Assert.Equal("Not enough gold.", Base.Shown());
		// With 80 gold the level-2 unlock leaves 30, so it costs 50, and it shows the unlock
		// message.
		Player.AddGold(80);
		u.SendMessage("Click");
		Assert.Equal(30, Player.GetGold());
		Assert.Equal(2, Premium.GetColorEditorLevel());
		Assert.Equal("The colour editor is unlocked.", Base.Shown());
		// After one frame both the unlock object and the lock icon are destroyed, so Unity-style
		// equality makes them compare equal to null.
		EngineLoop.Frame(0.02f);
		Assert.True(lockIcon == null && u == null);

		// A second unlock priced at 10 takes no gold, and RemoveIfColorEditor for level 2 destroys
		// its object once it is enabled.
		GameObject again = Host.Make("Again");
		again.AddComponent<UnlockColorEditor>().price = 10;
		again.SendMessage("Click");
		Assert.Equal(30, Player.GetGold());
		GameObject editorOnly = Host.Make("EditorOnly");
		editorOnly.SetActive(false);
		editorOnly.AddComponent<RemoveIfColorEditor>().level = 2;
		editorOnly.SetActive(true);
		EngineLoop.Frame(0.02f);
		Assert.True(editorOnly == null);
	}

	[Fact]
	public void NationsBankMovesGoldWithCommission() {
		Base.Fresh();
		Player.AddGold(107);
		GameObject m = Host.Make("Resources");
		ResourcesMenu menu = m.AddComponent<ResourcesMenu>();
		menu.transferToNationsBankValue_100 = Base.Text("To100", m.transform);
		menu.transferToNationsBankValue_10 = Base.Text("To10", m.transform);
		menu.transferFromNationsBankValue_100 = Base.Text("From100", m.transform);
		menu.transferFromNationsBankValue_10 = Base.Text("From10", m.transform);
		menu.nationsBankDescription = Base.Text("Desc", m.transform);
		menu.nationsBankCurrentValue = Base.Text("Value", m.transform);
		menu.colorTransferImpossible = new Color(0.5f, 0.5f, 0.5f, 1);
		EngineLoop.Frame(0.02f);
		// With an empty bank, the 10-gold withdrawal value is greyed with the configured colour.
		Assert.EndsWith("\nThe bank takes 10% of the gold you withdraw.", menu.nationsBankDescription.text);
		Assert.Equal(0.5f, menu.transferFromNationsBankValue_10.color.r);
		// Sending 100 and then 10 to the bank moves all 107 gold: the 10 transfer takes only the
		// remaining 7. The to-bank values then read 0 and turn grey.
		m.SendMessage("OnTransferGoldToBank_100");
		m.SendMessage("OnTransferGoldToBank_10");
		Assert.Equal(0, Player.GetGold());
		Assert.Equal("107", menu.nationsBankCurrentValue.text);
		Assert.Equal("0", menu.transferToNationsBankValue_10.text);
		Assert.Equal(0.5f, menu.transferToNationsBankValue_100.color.r);
		// A further deposit with 0 gold changes nothing. Withdrawing 100 and then 10 empties the
		// bank, but the 107 gold withdrawn arrives as only 97.
		m.SendMessage("OnTransferGoldToBank_10");
		m.SendMessage("OnTransferGoldFromBank_100");
		m.SendMessage("OnTransferGoldFromBank_10");
		Assert.Equal(97, Player.GetGold());
		Assert.Equal(0, Player.GetBankNationsExchangeGold());
		// Thousands are grouped with a space.
		Assert.Equal("12 345", CashCounter.GetFormattedValue(12345));
	}

	[Fact]
	public void PremiumWindowAndTutorialStepOnEnable() {
		Base.Fresh();
		GameObject w = Host.Make("Premium");
		w.SetActive(false);
		PremiumModeWindow pw = w.AddComponent<PremiumModeWindow>();
		pw.tm = Base.Text("Text", w.transform);
		pw.buttons = new[] { Host.Make("Buy") };
		w.SetActive(true);
		// With no premium days the window says premium is off and shows the buy button; after 14
		// days are added, re-enabling shows the days left and hides the button.
		Assert.Equal("Premium mode is off.", pw.tm.text);
		Assert.True(pw.buttons[0].activeSelf);
		Premium.AddPremiumModeDays(14);
		w.SetActive(false);
		w.SetActive(true);
		Assert.Equal("Premium mode: 14 days left.", pw.tm.text);
		Assert.False(pw.buttons[0].activeSelf);

		// After 54 steps, enabling a trainPilot finish step twice advances the tutorial only once,
		// to 55.
		Steps(54);
		GameObject s = Host.Make("Step");
		s.SetActive(false);
		s.AddComponent<TutorialFinishStep>().step = eTutorial.trainPilot;
		s.SetActive(true);
		s.SetActive(false);
		s.SetActive(true);
		Assert.Equal(55, Tutorial.GetStep());
	}
}
