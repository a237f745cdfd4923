/*
 * Drives the in-app shop from end to end: catalogue texts, shop buttons, store start-up, purchase
 * results, and what each paid SKU gives the player. Each test begins with Shop.Fresh(), and some
 * tests use the IAPManager it returns directly. Host.Frames advances time so that deferred store
 * answers land before the assertions run. A purchase completes either through the store's own
 * answer, switched by UnityPurchasing.HostAnswerPaid, or through a direct OnIAPPurchaseResult
 * call, as PaidClick does. Lines collected in EngineLoop.Logged are the evidence for store-side
 * behaviour.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests {
	/// <summary>
	/// These are the 500-gold pack and the plane SKU that the Eb__Mosquito assertions tie to it.
	/// </summary>
	const string gold500 = "sku_warplanes_gold_500", mosquito = "sku_warplanes_plane_en_01";

	[Fact]
	public void ButtonShowsItemAndWaitsForStoreBeforePrice() {
		Shop.Fresh();
		// This IAPManager is added after Fresh. The assertions below expect the price text to stay
		// empty when the button activates and to show the store price only after two frames.
		new GameObject("Late IAPManager").AddComponent<IAPManager>();
		IAP_click_Purchase b = Shop.Button(gold500);
		b.gameObject.SetActive(true);
		Assert.Equal("500 gold", b.setNameText.text);
		Assert.Equal("500 gold for your base.", b.setDescriptionTextLong.text);
		Assert.Equal("", b.setPriceText.text);
		Assert.Equal("Premium_Shop_Gold_2", b.iconObject.GetComponent<Renderer>().material.name);
		Host.Frames(2);
		Assert.Equal("2.99$", b.setPriceText.text);

		// The crate button takes a second argument. Its info text shows the boost duration, its
		// short description stops before the "Boosters last" sentence, and its long description
		// object is hidden.
		IAP_click_Purchase crate = Shop.Button("sku_warplanes_pack_1", true);
		// It is assigned before activation so the button fills it in when enabled.
		crate.setDescriptionTextShort = Host.Make("Short").AddComponent<TextMesh>();
		crate.gameObject.SetActive(true);
		Assert.Equal("7 days", crate.setInfoTextLong.text);
		Assert.StartsWith("Merchant", crate.setDescriptionTextShort.text);
		Assert.DoesNotContain("Boosters last", crate.setDescriptionTextShort.text);
		Assert.False(crate.setDescriptionTextLong.gameObject.activeSelf);
	}

	[Fact]
	public void OwnedPlaneShowsPurchasedAndDisablesItsClick() {
		Shop.Fresh();
		// Owning the plane beforehand is what makes the button treat this SKU as already bought.
		Player.AddInAppPlayerPlane("Eb__Mosquito");
		IAP_click_Purchase b = Shop.Button(mosquito);
		b.setPurchasedTextOnPrice = true;
		GameObject click = Host.Make("Click");
		BoxCollider col = click.AddComponent<BoxCollider>();
		click.AddComponent<MUI_click_Effect>();
		// With setPurchasedTextOnPrice set, an owned item shows "Purchased" instead of a price.
		// Each object listed here also has its collider disabled, so it can no longer be clicked.
		b.disableClickObjects = new[] { click };
		b.gameObject.SetActive(true);
		Assert.Equal("Purchased", b.setPriceText.text);
		Assert.False(col.enabled);
	}

	[Fact]
	public void ClickBuysThroughStoreWhichAnswersUnpaid() {
		Shop.Fresh();
		IAP_click_Purchase b = Shop.Button(gold500);
		b.gameObject.SetActive(true);
		// The click arrives by message. By default the store declines the payment, which must
		// reach OnIAPPurchaseResult as False and leave gold at zero.
		b.gameObject.SendMessage("Click");
		Host.Frames(2);
		Assert.Contains("IAP: Listener OnPurchaseFailed " + gold500 + " PaymentDeclined", EngineLoop.Logged);
		Assert.Contains("IAP: OnIAPPurchaseResult " + gold500 + " False", EngineLoop.Logged);
		Assert.Equal(0, Player.GetGold());
	}

	[Fact]
	public void PaidReceiptIsRefusedByValidatorAndGrantsNothing() {
		IAPManager m = Shop.Fresh();
		// The store answers paid only for this one purchase and is reset straight after, so later
		// tests keep the declined default.
		UnityPurchasing.HostAnswerPaid = true;
		m.BuySku(mosquito, null);
		Host.Frames(2);
		UnityPurchasing.HostAnswerPaid = false;
		// Even a paid answer fails receipt validation. The plane is not granted, yet the listener
		// still lists the SKU as an owned non-consumable.
		Assert.Contains(EngineLoop.Logged, l => l.StartsWith("IAP:  Invalid receipt"));
		Assert.Null(Player.GetPlayerPlane("Eb__Mosquito"));
		Assert.Equal(new[] { mosquito }, m.listener.GetOwnedNonConsumables());
	}

	/// <summary>
	/// The click starts the store flow, and the direct successful result grants the item. The
	/// frames that follow let deferred work such as the button callback run.
	/// </summary>
	static void PaidClick(IAP_click_Purchase b) {
		b.gameObject.SendMessage("Click");
		IAPManager.Instance().OnIAPPurchaseResult(b.sku, true);
		Host.Frames(2);
	}

	[Fact]
	public void PaidResultGrantsItemThenRunsButtonCallback() {
		Shop.Fresh();
		IAP_click_Purchase b = Shop.Button(gold500);
		Recorder after = Host.Make("After").AddComponent<Recorder>();
		b.callbackAfterPurchaseObjects = new[] { after.gameObject };
		// After granting, this method name is sent to every object in
		// callbackAfterPurchaseObjects. The single recorded entry shows it ran once, for this SKU.
		b.callbackAfterPurchaseFunction = "PingArg";
		b.gameObject.SetActive(true);
		PaidClick(b);
		Assert.Equal(500, Player.GetGold());
		Assert.Equal(new[] { "Ping Button " + gold500 }, after.got);

		PaidClick(Shop.Button("sku_warplanes_premium_3d"));
		Assert.True(Premium.IsPremiumMode());
		Assert.Equal("Premium mode: 3 days left.", Premium.GetPremiumModeText());

		// Crate 1 grants boosters 1, 4 and FullRepair but not 2. It also grants exactly five
		// upgrade tokens, a fixAll token, and 2 experience, which is stored under the "exp" pref.
		PaidClick(Shop.Button("sku_warplanes_pack_1"));
		Assert.True(Premium.HasBooster(1) && Premium.HasBooster(PremiumType.FullRepair) && Premium.HasBooster(4));
		Assert.False(Premium.HasBooster(2));
		for (int i = 0; i < 5; i++) {
			Assert.True(Premium.HasToken(eToken.upgrade));
			Premium.RemoveToken(eToken.upgrade);
		}
		Assert.False(Premium.HasToken(eToken.upgrade));
		Assert.True(Premium.HasToken(eToken.fixAll));
		Assert.Equal(2, PlayerPrefs.GetInt("exp"));

		PaidClick(Shop.Button("sku_warplanes_bombers_5"));
		for (int i = 0; i < 5; i++) Premium.RemoveToken(eToken.callBombers);
		Assert.False(Premium.HasToken(eToken.callBombers));

		// Moving 300 of the 500 gold to the bank leaves 200 in hand. The withdrawal purchase
		// brings back all 300, giving 500 in hand and 0 in the bank.
		Player.TransferGoldToBankNationsExchange(300);
		PaidClick(Shop.Button("sku_warplanes_bank_withdraw"));
		Assert.Equal(500, Player.GetGold());
		Assert.Equal(0, Player.GetBankNationsExchangeGold());
	}

	[Fact]
	public void PlaneIsGrantedOnceAndOnlyForPlayersNation() {
		Shop.Fresh();
		IAP_click_Purchase b = Shop.Button(mosquito);
		b.setPurchasedTextOnPrice = true;
		b.gameObject.SetActive(true);
		// A plane purchase also gives 2000 silver, sets hangar and barracks to 2, and saves the
		// plane name in the "planes" pref.
		PaidClick(b);
		Assert.True(Player.GetPlayerPlane("Eb__Mosquito").fromIAP);
		Assert.Equal(2000, Player.GetSilver());
		Assert.Equal(2, Player.structures[(int)eBuilding.hangar]);
		Assert.Equal(2, Player.structures[(int)eBuilding.barracks]);
		Assert.Equal("Purchased", b.setPriceText.text);
		Assert.Contains("Eb__Mosquito", PlayerPrefs.GetString("planes"));

		// Buying or restoring the same plane again grants nothing. A plane from another nation is
		// ignored, so silver stays at 2000.
		IAPManager.Instance().OnIAPPurchaseResult(mosquito, true);
		IAPManager.Instance().OnIAPRestored(mosquito, true);
		IAPManager.Instance().OnIAPPurchaseResult("sku_warplanes_plane_ger_01", true);
		Assert.Equal(2000, Player.GetSilver());
		Assert.Null(Player.GetPlayerPlane("Gb__Stuka_G"));

		// After the nation switches to ger, the first restore of its plane adds 2000 silver and
		// the second adds nothing. Restoring the consumable gold pack adds no gold.
		PlayerPrefs.SetInt("nation", (int)eNation.ger);
		IAPManager.Instance().OnIAPRestored("sku_warplanes_plane_ger_01", true);
		IAPManager.Instance().OnIAPRestored("sku_warplanes_plane_ger_01", true);
		IAPManager.Instance().OnIAPRestored(gold500, true);
		Assert.Equal(4000, Player.GetSilver());
		Assert.Equal(0, Player.GetGold());
	}

	[Fact]
	public void StoreInitialisesWithCatalogueOrFails() {
		IAPManager m = Shop.Fresh();
		Assert.True(m.listener.IsInitializedSuccess());
		// The init log reports how many catalogue items the listener registered. The price then
		// comes from the store's item, which the GetRealPrice log line shows.
		Assert.Contains("IAP: Listener Init, added items count 36", EngineLoop.Logged);
		Assert.Empty(m.listener.GetOwnedNonConsumables());
		Assert.Equal("3.99$", m.GetRealPriceInfo(mosquito));
		Assert.Contains("IAP: Listener GetRealPrice " + mosquito + " -> item=", EngineLoop.Logged);

		// Fresh(true) finishes initialisation without success. A purchase then never reaches the
		// listener's failure callback, but a price string is still returned.
		m = Shop.Fresh(true);
		Assert.True(m.IsInitializationFinished());
		Assert.False(m.listener.IsInitializedSuccess());
		m.BuySku(gold500, null);
		Host.Frames(2);
		Assert.DoesNotContain(EngineLoop.Logged, l => l.Contains("OnPurchaseFailed"));
		Assert.Equal("2.99$", m.GetRealPriceInfo(gold500));
	}

	[Fact]
	public void CatalogueTexts() {
		Shop.Fresh();
		Assert.Equal("Call bombers x12", IAPSku.GetName("sku_warplanes_bombers_12"));
		// Passing false drops the count suffix, so fighters_20 reads "Call fighters" while
		// bombers_12 under the default reads "Call bombers x12".
		Assert.Equal("Call fighters", IAPSku.GetName("sku_warplanes_fighters_20", false));
		Assert.Equal("Nations bank withdrawal", IAPSku.GetName("sku_warplanes_bank_withdraw"));
		Assert.Equal("Mosquito", IAPSku.GetName(mosquito));
		Assert.Equal("Large crate", IAPSku.GetName("sku_warplanes_pack_3"));
		Assert.Equal("Premium mode, 1 year", IAPSku.GetName("sku_warplanes_premium_1y"));
		// The SKU lookup ignores case, so the upper-case prefix still finds the 14-day premium
		// item.
		Assert.Equal("Premium mode for 2 weeks: every mission pays 5 more gold.", IAPSku.GetDescription("SKU_warplanes_premium_14d", false));
		// Crew size is spelled as "one crew member" for one and as a digit with "members"
		// otherwise.
		Assert.Equal("Dornier Do 335 Pfeil with one crew member, and 2000 silver.", IAPSku.GetDescription("sku_warplanes_plane_ger_03", false));
		Assert.Equal("Petlyakov Pe-2 with 3 crew members, and 2000 silver.", IAPSku.GetDescription("sku_warplanes_plane_rus_03", false));
		Assert.EndsWith("and 2 experience. Boosters last 7 days.", IAPSku.GetDescription("sku_warplanes_pack_1", false));
		Assert.Equal("Calls a fighter squadron to the mission.", IAPSku.GetDescription("sku_warplanes_fighters_5", false));
		Assert.Equal("", IAPSku.GetInfo("sku_warplanes_pack_1", false));
		Assert.Equal("", IAPSku.GetInfo(gold500, true));
		Assert.Equal("PREMIUM_SHOP/Premium_Shop_Token_41", IAPSku.GetMaterial("sku_warplanes_bombers_20"));
		Assert.Equal("PREMIUM_SHOP/Premium_Shop_Mosquito", IAPSku.GetMaterial(mosquito));
		Assert.True(IAPSku.IsPremiumModeSku("sku_warplanes_premium_3d"));
		Assert.False(IAPSku.IsPremiumModeSku(gold500));
		Assert.Equal(eNation.rus, IAPSku.GetInAppPlaneNation("sku_warplanes_plane_rus_06"));
		// Any SKU that is not a plane yields eNation.num as its nation.
		Assert.Equal(eNation.num, IAPSku.GetInAppPlaneNation(gold500));
		// An unknown SKU logs an error and gives null, and the text getters then return an empty
		// string.
		Assert.Null(IAPSku.FindItem("sku_unknown"));
		Assert.Contains("Error: FindItem not found sku_unknown", EngineLoop.Logged);
		Assert.Equal("", IAPSku.GetName("sku_unknown"));
	}
}
