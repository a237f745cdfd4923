/*
 * Builds and serves the in-app purchase catalogue, where each entry pairs a store id with a
 * consumable flag, a price label, a material path, a shop category, a grant callback and an int or
 * object payload. The catalogue array is built on first use and cached, and FindItem scans it
 * without regard to letter case. The name, description, info and material helpers choose their
 * output by comparing an item's callback with a delegate for each grant method, so the callback
 * also marks what kind of item it is. When a purchase completes, OnPurchasedItem runs that
 * callback to credit the player and then saves straight away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPSku
{
	/// <summary>
	/// Every id below is this prefix plus a suffix. Static initializers run in textual order, so
	/// this field must stay above them; if it came later, each concatenation would see null and the
	/// ids would be the bare suffixes.
	/// </summary>
	private static string prefix = "sku_warplanes_";

	public static string sku_warplanes_gold_200 = IAPSku.prefix + "gold_200";

	public static string sku_warplanes_gold_500 = IAPSku.prefix + "gold_500";

	public static string sku_warplanes_gold_1200 = IAPSku.prefix + "gold_1200";

	public static string sku_warplanes_gold_2800 = IAPSku.prefix + "gold_2800";

	/// <summary>
	/// Boost length for every pack, in minutes: 10080 is 7 days, and GetInfo shows it as 10080 /
	/// 1440 = 7.
	/// </summary>
	public static int inAppBoostersTimeMinutes = 10080;

	/// <summary>
	/// Number of upgrade tokens that packs 1 to 4 grant.
	/// </summary>
	public static int inAppTokenUpgradeCount = 5;

	/// <summary>
	/// Number of learn-skill tokens that packs 2 and 4 grant.
	/// </summary>
	public static int inAppTokenLearnSkillCount = 3;

	public static string sku_warplanes_pack_1 = IAPSku.prefix + "pack_1";

	public static string sku_warplanes_pack_2 = IAPSku.prefix + "pack_2";

	public static string sku_warplanes_pack_3 = IAPSku.prefix + "pack_3";

	public static string sku_warplanes_pack_4 = IAPSku.prefix + "pack_4";

	public static string sku_warplanes_bombers_5 = IAPSku.prefix + "bombers_5";

	public static string sku_warplanes_bombers_12 = IAPSku.prefix + "bombers_12";

	public static string sku_warplanes_bombers_20 = IAPSku.prefix + "bombers_20";

	public static string sku_warplanes_fighters_5 = IAPSku.prefix + "fighters_5";

	public static string sku_warplanes_fighters_12 = IAPSku.prefix + "fighters_12";

	public static string sku_warplanes_fighters_20 = IAPSku.prefix + "fighters_20";

	public static string sku_warplanes_premium_3d = IAPSku.prefix + "premium_3d";

	public static string sku_warplanes_premium_14d = IAPSku.prefix + "premium_14d";

	public static string sku_warplanes_premium_1y = IAPSku.prefix + "premium_1y";

	public static string sku_warplanes_bank_withdraw = IAPSku.prefix + "bank_withdraw";

	/// <summary>
	/// Silver added with each plane purchase, through IAPPlaneInfo.addSilver in PurchasePlane.
	/// </summary>
	public static int inAppPlanesAddSilver = 2000;

	public static string sku_warplanes_plane_en_01 = IAPSku.prefix + "plane_en_01";

	public static string sku_warplanes_plane_en_02 = IAPSku.prefix + "plane_en_02";

	public static string sku_warplanes_plane_en_03 = IAPSku.prefix + "plane_en_03";

	public static string sku_warplanes_plane_en_04 = IAPSku.prefix + "plane_en_04";

	public static string sku_warplanes_plane_en_05 = IAPSku.prefix + "plane_en_05";

	public static string sku_warplanes_plane_en_06 = IAPSku.prefix + "plane_en_06";

	public static string sku_warplanes_plane_ger_01 = IAPSku.prefix + "plane_ger_01";

	public static string sku_warplanes_plane_ger_02 = IAPSku.prefix + "plane_ger_02";

	public static string sku_warplanes_plane_ger_03 = IAPSku.prefix + "plane_ger_03";

	public static string sku_warplanes_plane_ger_04 = IAPSku.prefix + "plane_ger_04";

	public static string sku_warplanes_plane_ger_05 = IAPSku.prefix + "plane_ger_05";

	public static string sku_warplanes_plane_ger_06 = IAPSku.prefix + "plane_ger_06";

	public static string sku_warplanes_plane_rus_01 = IAPSku.prefix + "plane_rus_01";

	public static string sku_warplanes_plane_rus_02 = IAPSku.prefix + "plane_rus_02";

	public static string sku_warplanes_plane_rus_03 = IAPSku.prefix + "plane_rus_03";

	public static string sku_warplanes_plane_rus_04 = IAPSku.prefix + "plane_rus_04";

	public static string sku_warplanes_plane_rus_05 = IAPSku.prefix + "plane_rus_05";

	public static string sku_warplanes_plane_rus_06 = IAPSku.prefix + "plane_rus_06";

	/// <summary>
	/// Lazily built catalogue. It is null until the first GetAllItems call, and that same array is
	/// handed out from then on.
	/// </summary>
	protected static IAPSkuItem[] allItemsCached;

	/// <summary>
	/// Fills the caller's list with the full catalogue. GetAllItems calls it once and copies the
	/// list into the cache.
	/// </summary>
	protected static void FillAllItems(List<IAPSkuItem> items)
	{
		// Clearing first means a reused list never gets the entries twice.
		items.Clear();
		// FindItem returns the first entry whose id matches, so the order here only matters if an
		// id appears twice. Gold, premium and call-token entries carry an int, which their grant
		// methods read as customValInt (amount, days or token count). Plane and pack entries carry
		// an object, which is read back as customValObj. Bombers and fighters have an empty
		// material path, and GetMaterial replaces it with the token's material.
		items.AddRange(new IAPSkuItem[]
		{
			new IAPSkuItem(IAPSku.sku_warplanes_gold_200, true, "1.99$", "PREMIUM_SHOP/Premium_Shop_Gold_1", IAPShopWindow.eCategory.goldAndPremium, new Action<IAPSkuItem>(IAPSku.PurchaseGold), 200),
			new IAPSkuItem(IAPSku.sku_warplanes_gold_500, true, "2.99$", "PREMIUM_SHOP/Premium_Shop_Gold_2", IAPShopWindow.eCategory.goldAndPremium, new Action<IAPSkuItem>(IAPSku.PurchaseGold), 500),
			new IAPSkuItem(IAPSku.sku_warplanes_gold_1200, true, "4.99$", "PREMIUM_SHOP/Premium_Shop_Gold_3", IAPShopWindow.eCategory.goldAndPremium, new Action<IAPSkuItem>(IAPSku.PurchaseGold), 1200),
			new IAPSkuItem(IAPSku.sku_warplanes_gold_2800, true, "8.99$", "PREMIUM_SHOP/Premium_Shop_Gold_4", IAPShopWindow.eCategory.goldAndPremium, new Action<IAPSkuItem>(IAPSku.PurchaseGold), 2800),
			new IAPSkuItem(IAPSku.sku_warplanes_premium_3d, true, "2.99$", "PREMIUM_SHOP/Premium_Shop_Premium_1", IAPShopWindow.eCategory.goldAndPremium, new Action<IAPSkuItem>(IAPSku.PurchasePremiumMode), 3),
			new IAPSkuItem(IAPSku.sku_warplanes_premium_14d, true, "3.99$", "PREMIUM_SHOP/Premium_Shop_Premium_2", IAPShopWindow.eCategory.goldAndPremium, new Action<IAPSkuItem>(IAPSku.PurchasePremiumMode), 14),
			new IAPSkuItem(IAPSku.sku_warplanes_premium_1y, true, "9.99$", "PREMIUM_SHOP/Premium_Shop_Premium_3", IAPShopWindow.eCategory.goldAndPremium, new Action<IAPSkuItem>(IAPSku.PurchasePremiumMode), 365),
			new IAPSkuItem(IAPSku.sku_warplanes_bank_withdraw, true, "2.99$", string.Empty, IAPShopWindow.eCategory.none, new Action<IAPSkuItem>(IAPSku.PurchaseWithdrawFromTheBank), 0),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_en_01, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_Mosquito", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Eb__Mosquito", eNation.en, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_en_02, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_Beaufighter", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Eb__Beaufighter", eNation.en, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_en_03, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_BeaufighterT", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Eb__BeaufighterT", eNation.en, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_en_04, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_Wellington", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Eb__Wellington", eNation.en, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_en_05, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_Lancaster", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Eb__Lancaster", eNation.en, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_en_06, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_Halifax", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Eb__Halifax", eNation.en, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_ger_01, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_Stuka_G", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Gb__Stuka_G", eNation.ger, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_ger_02, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_BF110", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Gs__BF110", eNation.ger, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_ger_03, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_DO335", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Gs__Do335", eNation.ger, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_ger_04, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_Dornier17z", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Gb__Dornier17z", eNation.ger, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_ger_05, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_He111", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Gb__He111", eNation.ger, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_ger_06, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_Fw_200", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Gb__Fw_200", eNation.ger, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_rus_01, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_IL10", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Rb__IL10", eNation.rus, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_rus_02, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_La_5FN", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Rs__La_5FN", eNation.rus, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_rus_03, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_PE2", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Rb__PE2", eNation.rus, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_rus_04, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_SB2", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Rb__SB2", eNation.rus, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_rus_05, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_IL4", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Rb__IL4", eNation.rus, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_plane_rus_06, false, "3.99$", "PREMIUM_SHOP/Premium_Shop_Pe8", IAPShopWindow.eCategory.planes, new Action<IAPSkuItem>(IAPSku.PurchasePlane), new IAPPlaneInfo("Rb__Pe_8", eNation.rus, IAPSku.inAppPlanesAddSilver)),
			new IAPSkuItem(IAPSku.sku_warplanes_pack_1, true, "2.99$", "PREMIUM_SHOP/Premium_Shop_Crate_1", IAPShopWindow.eCategory.boostersAndTokens, new Action<IAPSkuItem>(IAPSku.PurchasePack), new IAPBoostersTokensPack(IAPSku.inAppBoostersTimeMinutes, 2, new eBooster[]
			{
				eBooster.merchant,
				eBooster.surgeon,
				eBooster.coach
			}, new TokenCount[]
			{
				new TokenCount(eToken.fixAll),
				new TokenCount(eToken.doubleSilver),
				new TokenCount(eToken.upgrade, IAPSku.inAppTokenUpgradeCount)
			})),
			new IAPSkuItem(IAPSku.sku_warplanes_pack_2, true, "4.99$", "PREMIUM_SHOP/Premium_Shop_Crate_2", IAPShopWindow.eCategory.boostersAndTokens, new Action<IAPSkuItem>(IAPSku.PurchasePack), new IAPBoostersTokensPack(IAPSku.inAppBoostersTimeMinutes, 4, new eBooster[]
			{
				eBooster.merchant,
				eBooster.coach,
				eBooster.officer,
				eBooster.econom
			}, new TokenCount[]
			{
				new TokenCount(eToken.doubleSilver),
				new TokenCount(eToken.doubleFuel),
				new TokenCount(eToken.upgrade, IAPSku.inAppTokenUpgradeCount),
				new TokenCount(eToken.learnSkill, IAPSku.inAppTokenLearnSkillCount)
			})),
			new IAPSkuItem(IAPSku.sku_warplanes_pack_3, true, "5.99$", "PREMIUM_SHOP/Premium_Shop_Crate_3", IAPShopWindow.eCategory.boostersAndTokens, new Action<IAPSkuItem>(IAPSku.PurchasePack), new IAPBoostersTokensPack(IAPSku.inAppBoostersTimeMinutes, 6, new eBooster[]
			{
				eBooster.merchant,
				eBooster.mechanic,
				eBooster.surgeon,
				eBooster.coach,
				eBooster.builder
			}, new TokenCount[]
			{
				new TokenCount(eToken.healAll),
				new TokenCount(eToken.fixAll),
				new TokenCount(eToken.upgrade, IAPSku.inAppTokenUpgradeCount),
				new TokenCount(eToken.usePlane1),
				new TokenCount(eToken.usePlane2),
				new TokenCount(eToken.usePlane3),
				new TokenCount(eToken.usePlane4)
			})),
			new IAPSkuItem(IAPSku.sku_warplanes_pack_4, true, "7.99$", "PREMIUM_SHOP/Premium_Shop_Crate_4", IAPShopWindow.eCategory.boostersAndTokens, new Action<IAPSkuItem>(IAPSku.PurchasePack), new IAPBoostersTokensPack(IAPSku.inAppBoostersTimeMinutes, 10, new eBooster[]
			{
				eBooster.merchant,
				eBooster.mechanic,
				eBooster.surgeon,
				eBooster.coach,
				eBooster.builder,
				eBooster.officer,
				eBooster.econom
			}, new TokenCount[]
			{
				new TokenCount(eToken.healAll),
				new TokenCount(eToken.fixAll),
				new TokenCount(eToken.doubleSilver),
				new TokenCount(eToken.doubleFuel),
				new TokenCount(eToken.doubleGold),
				new TokenCount(eToken.upgrade, IAPSku.inAppTokenUpgradeCount),
				new TokenCount(eToken.learnSkill, IAPSku.inAppTokenLearnSkillCount),
				new TokenCount(eToken.callBombers),
				new TokenCount(eToken.callFighters)
			})),
			new IAPSkuItem(IAPSku.sku_warplanes_bombers_5, true, "1.99$", string.Empty, IAPShopWindow.eCategory.boostersAndTokens, new Action<IAPSkuItem>(IAPSku.PurchaseBombers), 5),
			new IAPSkuItem(IAPSku.sku_warplanes_bombers_12, true, "2.99$", string.Empty, IAPShopWindow.eCategory.none, new Action<IAPSkuItem>(IAPSku.PurchaseBombers), 12),
			new IAPSkuItem(IAPSku.sku_warplanes_bombers_20, true, "3.99$", string.Empty, IAPShopWindow.eCategory.none, new Action<IAPSkuItem>(IAPSku.PurchaseBombers), 20),
			new IAPSkuItem(IAPSku.sku_warplanes_fighters_5, true, "1.99$", string.Empty, IAPShopWindow.eCategory.boostersAndTokens, new Action<IAPSkuItem>(IAPSku.PurchaseFighters), 5),
			new IAPSkuItem(IAPSku.sku_warplanes_fighters_12, true, "2.99$", string.Empty, IAPShopWindow.eCategory.none, new Action<IAPSkuItem>(IAPSku.PurchaseFighters), 12),
			new IAPSkuItem(IAPSku.sku_warplanes_fighters_20, true, "3.99$", string.Empty, IAPShopWindow.eCategory.none, new Action<IAPSkuItem>(IAPSku.PurchaseFighters), 20)
		});
	}

	/// <summary>
	/// Reports whether a plane item is already owned. It returns true only when the item's payload
	/// is an IAPPlaneInfo, its nation matches the player's nation, and Player.GetPlayerPlane finds
	/// that prefab. A plane from another nation counts as not purchased. Any other item, or an
	/// unknown id, logs an error and returns false.
	/// </summary>
	public static bool IsNonConsumablePurchased(string sku)
	{
		IAPSkuItem iAPSkuItem = IAPSku.FindItem(sku);
		bool result;
		if (iAPSkuItem != null && iAPSkuItem.customValObj != null && iAPSkuItem.customValObj is IAPPlaneInfo)
		{
			IAPPlaneInfo iAPPlaneInfo = (IAPPlaneInfo)iAPSkuItem.customValObj;
			// Nation check first: a plane from another nation returns false here without any
			// lookup.
			if (iAPPlaneInfo.nation != (eNation)Player.GetNation())
			{
				result = false;
			}
			else
			{
				// Ownership means the player's plane list holds this prefab id.
				if (Player.GetPlayerPlane(iAPPlaneInfo.prefabID) != null)
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
		}
		else
		{
			// Consumables land here too, so call this only for plane ids. OnPurchasedItem never
			// reaches it for consumables because its condition short-circuits.
			Debug.LogError("IAPSku.IsNonConsumablePurchased - unknown/or consumable sku " + sku);
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Returns the nation stored in a plane item's IAPPlaneInfo. For a missing or non-plane id it
	/// logs an error and returns eNation.num.
	/// </summary>
	public static eNation GetInAppPlaneNation(string sku)
	{
		IAPSkuItem item = FindItem(sku);
		eNation result;
		if (item != null && item.customValObj is IAPPlaneInfo planeInfo)
		{
			result = planeInfo.nation;
		}
		else
		{
			Debug.LogError("GetInAppPlaneNation - not found sku " + sku);
			// eNation.num is the fallback value, so callers need to test for it before using the
			// result as a real nation.
			result = eNation.num;
		}
		return result;
	}

	/// <summary>
	/// Shortcut that includes the count in token names, as in the multiple-count format for bombers
	/// and fighters.
	/// </summary>
	public static string GetName(string sku)
	{
		return GetName(sku, true);
	}

	/// <summary>
	/// A translation stored under "tIAPName_" plus the id wins over everything else, and the
	/// catalogue lookup is skipped. Without one, the item's callback picks a format. Gold uses its
	/// amount, planes use the short plane name, premium uses a period text and call tokens use the
	/// token name. Packs and the bank withdrawal have no branch here, so they need the translation
	/// key or they fall back to the raw id with an error logged.
	/// </summary>
	public static string GetName(string sku, bool inclCount)
	{
		string key = "tIAPName_" + sku;
		string result;
		// The check happens before FindItem, so an id with a translation resolves even if it is
		// not in the catalogue.
		if (Trl.Has(key))
		{
			result = Trl.Get(key);
		}
		else
		{
			IAPSkuItem item = FindItem(sku);
			if (item == null)
			{
				Debug.LogError(sku + " not found");
				result = string.Empty;
			}
			else
			{
				// Delegates compare equal when they have the same method and target. A fresh
				// delegate over the same static method therefore matches the stored callback.
				if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchaseGold))
				{
					result = Trl.GetFormat("tIAPName_GoldFormat", item.customValInt.ToString());
				}
				else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchasePlane))
				{
					if (item.customValObj is IAPPlaneInfo planeInfo)
					{
						result = Trl.GetFormat("tIAPName_PlaneFormat", PlayerPlane.GetNameShort(planeInfo.prefabID));
					}
					else
					{
						Debug.LogError("Unknown name for " + sku);
						result = sku;
					}
				}
				else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchasePremiumMode))
				{
					string period;
					// Only 3, 14 and 365 days have period texts. Any other premium length shows
					// "[UNKNOWN]" instead of failing.
					if (item.customValInt == 3)
					{
						period = Trl.Get("tPM3days");
					}
					else if (item.customValInt == 14)
					{
						period = Trl.Get("tPM2weeks");
					}
					else if (item.customValInt == 365)
					{
						period = Trl.Get("tPM1year");
					}
					else
					{
						period = "[UNKNOWN]";
					}
					result = Trl.GetFormat("tIAPName_PremiumModeFormat", period);
				}
				else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchaseBombers))
				{
					// Example: for the 12-bomber item with inclCount true, the multiple-count
					// format gets the token name and "12". With false, it gets only the token
					// name.
					if (inclCount)
					{
						result = Trl.GetFormat("tIAPTokenNameMultipleCountFormat", Premium.GetTokenName((int)eToken.callBombers), item.customValInt.ToString());
					}
					else
					{
						result = Trl.GetFormat("tIAPTokenNameFormat", Premium.GetTokenName((int)eToken.callBombers));
					}
				}
				else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchaseFighters))
				{
					if (inclCount)
					{
						result = Trl.GetFormat("tIAPTokenNameMultipleCountFormat", Premium.GetTokenName((int)eToken.callFighters), item.customValInt.ToString());
					}
					else
					{
						result = Trl.GetFormat("tIAPTokenNameFormat", Premium.GetTokenName((int)eToken.callFighters));
					}
				}
				else
				{
					Debug.LogError("Unknown name for " + sku);
					result = sku;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Builds an item's long text, using the same callback dispatch as GetName. Gold and premium
	/// fill in their numbers. Planes fill in the full name, a crew phrase and the silver bonus.
	/// Packs use a translation per id filled with the pack's experience value. The bank withdrawal
	/// uses a translation per id. Call tokens reuse the token description. An unknown id returns an
	/// empty string, and an unrecognised kind returns the id itself.
	/// </summary>
	public static string GetDescription(string sku, bool boostersTokensPreview)
	{
		IAPSkuItem item = FindItem(sku);
		string result;
		if (item == null)
		{
			Debug.LogError(sku + " not found");
			result = string.Empty;
		}
		else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchaseGold))
		{
			result = Trl.GetFormat("tIAPDesc_GoldFormat", item.customValInt.ToString());
		}
		else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchasePlane))
		{
			if (item.customValObj is IAPPlaneInfo planeInfo)
			{
				// A crew of exactly 1 uses the singular text. Any other count, zero included, goes
				// into the plural format.
				int pilotsCount = PlayerPlane.GetPilotsCount(planeInfo.prefabID);
				string format;
				if (pilotsCount == 1)
				{
					format = Trl.Get("tIAPPlane_OneCrew");
				}
				else
				{
					format = Trl.GetFormat("tIAPPlane_MultipleCrewFormat", pilotsCount.ToString());
				}
				result = Trl.GetFormat("tIAPDesc_PlaneFormat", PlayerPlane.GetName(planeInfo.prefabID), format, planeInfo.addSilver.ToString());
			}
			else
			{
				Debug.LogError("Unknown descr for " + sku);
				result = sku;
			}
		}
		else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchasePremiumMode))
		{
			string period;
			if (item.customValInt == 3)
			{
				period = Trl.Get("tPM3days");
			}
			else if (item.customValInt == 14)
			{
				period = Trl.Get("tPM2weeks");
			}
			else if (item.customValInt == 365)
			{
				period = Trl.Get("tPM1year");
			}
			else
			{
				period = "[UNKNOWN]";
			}
			// The premium text also shows the current gold reward from MissionGenerator, read each
			// time the text is built.
			result = Trl.GetFormat("tIAPDesc_PremiumModeFormat", period, MissionGenerator.GetPremiumMissionOrModeGoldReward().ToString());
		}
		else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchasePack))
		{
			int exp = 0;
			if (item.customValObj is IAPBoostersTokensPack pack)
			{
				exp = pack.addExperiencePoints;
			}
			// Outside preview mode, a space and the shared pack info text are appended after the
			// pack's own description.
			result = Trl.GetFormat("tIAPDesc_" + sku, exp.ToString()) + (!boostersTokensPreview ? " " + Trl.Get("tIAPDescr_pack_info") : string.Empty);
		}
		else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchaseWithdrawFromTheBank))
		{
			result = Trl.Get("tIAPDesc_" + sku);
		}
		else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchaseBombers))
		{
			result = Premium.GetTokenDescription((int)eToken.callBombers);
		}
		else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchaseFighters))
		{
			result = Premium.GetTokenDescription((int)eToken.callFighters);
		}
		else
		{
			Debug.LogError("Unknown descr for " + sku);
			result = sku;
		}
		return result;
	}

	/// <summary>
	/// Extra info line, filled only in booster preview and only for packs. Every other case returns
	/// an empty string, including when boostersTokensPreview is false (no lookup is done then).
	/// </summary>
	public static string GetInfo(string sku, bool boostersTokensPreview)
	{
		string result;
		if (!boostersTokensPreview)
		{
			result = string.Empty;
		}
		else
		{
			IAPSkuItem item = FindItem(sku);
			if (item == null)
			{
				Debug.LogError(sku + " not found");
				result = string.Empty;
			}
			else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchasePack))
			{
				int days = 0;
				if (item.customValObj is IAPBoostersTokensPack pack)
				{
					// Integer division by 1440 minutes per day: 10080 gives 7, and any partial day
					// is dropped.
					days = pack.boostersTimeMinutes / 1440;
				}
				result = Trl.GetFormat("tIAPInfo_pack", days.ToString());
			}
			else
			{
				result = string.Empty;
			}
		}
		return result;
	}

	/// <summary>
	/// True only when the id is found and its callback is PurchasePremiumMode. An unknown id
	/// returns false, although FindItem still logs an error for it.
	/// </summary>
	public static bool IsPremiumModeSku(string sku)
	{
		IAPSkuItem item = FindItem(sku);
		bool result;
		if (item == null)
		{
			result = false;
		}
		else
		{
			result = item.purchaseItemCallback == new Action<IAPSkuItem>(PurchasePremiumMode);
		}
		return result;
	}

	/// <summary>
	/// Returns the item's stored material path, except for bombers and fighters, which use the
	/// matching token's material. An unknown id gives an empty string.
	/// </summary>
	public static string GetMaterial(string sku)
	{
		IAPSkuItem item = FindItem(sku);
		string result;
		if (item == null)
		{
			result = string.Empty;
		}
		else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchaseBombers))
		{
			result = Premium.GetTokenMaterialPath((int)eToken.callBombers);
		}
		else if (item.purchaseItemCallback == new Action<IAPSkuItem>(PurchaseFighters))
		{
			result = Premium.GetTokenMaterialPath((int)eToken.callFighters);
		}
		else
		{
			result = item.materialPath;
		}
		return result;
	}

	/// <summary>
	/// Credits the gold amount stored in the item, for example 1200 for the gold_1200 id.
	/// </summary>
	private static void PurchaseGold(IAPSkuItem iap)
	{
		IAPManager.Log("PurchaseGold " + iap.sku);
		Player.AddGold(iap.customValInt);
	}

	/// <summary>
	/// Grants a pack in three steps. Each listed booster is added once for the pack's boost time,
	/// each token is added once per unit of its count, and the pack's experience points are added.
	/// A payload that is not an IAPBoostersTokensPack grants nothing.
	/// </summary>
	private static void PurchasePack(IAPSkuItem iap)
	{
		IAPManager.Log("PurchasePack " + iap.sku);
		if (iap.customValObj != null && iap.customValObj is IAPBoostersTokensPack)
		{
			IAPBoostersTokensPack iAPBoostersTokensPack = (IAPBoostersTokensPack)iap.customValObj;
			for (int i = 0; i < iAPBoostersTokensPack.boosters.Length; i++)
			{
				Premium.AddBooster(iAPBoostersTokensPack.boosters[i], iAPBoostersTokensPack.boostersTimeMinutes);
			}
			// Tokens are added one call per unit. In pack 1, for example, the upgrade entry makes
			// inAppTokenUpgradeCount (5) AddToken calls.
			for (int i = 0; i < iAPBoostersTokensPack.tokens.Length; i++)
			{
				for (int j = 0; j < iAPBoostersTokensPack.tokens[i].count; j++)
				{
					Premium.AddToken(iAPBoostersTokensPack.tokens[i].token);
				}
			}
			Player.AddExp(iAPBoostersTokensPack.addExperiencePoints);
		}
	}

	/// <summary>
	/// Adds one call-bombers token per unit of customValInt, for example 20 calls for bombers_20. A
	/// value of zero or less adds nothing.
	/// </summary>
	private static void PurchaseBombers(IAPSkuItem iap)
	{
		IAPManager.Log("PurchaseBombers " + iap.sku);
		for (int i = 0; i < iap.customValInt; i++)
		{
			Premium.AddToken(eToken.callBombers);
		}
	}

	private static void PurchaseFighters(IAPSkuItem iap)
	{
		IAPManager.Log("PurchaseFighters " + iap.sku);
		for (int i = 0; i < iap.customValInt; i++)
		{
			Premium.AddToken(eToken.callFighters);
		}
	}

	private static void PurchasePremiumMode(IAPSkuItem iap)
	{
		IAPManager.Log("PurchasePremiumMode " + iap.sku);
		// customValInt holds 3, 14 or 365 for the catalogued premium items.
		Premium.AddPremiumModeDays(iap.customValInt);
	}

	/// <summary>
	/// Grants the bank withdrawal; the item's int payload of 0 is not read here.
	/// </summary>
	private static void PurchaseWithdrawFromTheBank(IAPSkuItem iap)
	{
		IAPManager.Log("PurchaseWithdrawFromTheBank " + iap.sku);
		Premium.WithdrawGoldFromTheBank();
	}

	/// <summary>
	/// Grants a plane only if its nation matches the player's and the player does not own it yet.
	/// Otherwise it does nothing apart from the log line.
	/// </summary>
	private static void PurchasePlane(IAPSkuItem iap)
	{
		IAPManager.Log("PurchasePlane " + iap.sku);
		if (iap.customValObj != null && iap.customValObj is IAPPlaneInfo)
		{
			IAPPlaneInfo iAPPlaneInfo = (IAPPlaneInfo)iap.customValObj;
			if (iAPPlaneInfo.nation == (eNation)Player.GetNation())
			{
				// This ownership check is what makes a repeated grant harmless: a second run does
				// not add the plane, the silver or the upgrades again.
				if (Player.GetPlayerPlane(iAPPlaneInfo.prefabID) == null)
				{
					Player.AddInAppPlayerPlane(iAPPlaneInfo.prefabID);
					Player.AddSilver(iAPPlaneInfo.addSilver);
					// Along with the plane and its silver, the hangar and the barracks are each
					// upgraded once.
					Player.UpgradeStructure(eBuilding.hangar);
					Player.UpgradeStructure(eBuilding.barracks);
				}
			}
		}
	}

	/// <summary>
	/// Builds the catalogue on the first call and then returns the same cached array every time.
	/// Callers share that array, so changing its elements changes the catalogue for every lookup.
	/// </summary>
	public static IAPSkuItem[] GetAllItems()
	{
		if (IAPSku.allItemsCached == null)
		{
			List<IAPSkuItem> list = new List<IAPSkuItem>();
			IAPSku.FillAllItems(list);
			IAPSku.allItemsCached = list.ToArray();
		}
		return IAPSku.allItemsCached;
	}

	/// <summary>
	/// Linear scan with case-insensitive ordinal matching, so "SKU_WARPLANES_GOLD_200" finds the
	/// gold_200 item. The first match wins. A miss logs an error here and returns null, and several
	/// callers then log their own error as well.
	/// </summary>
	public static IAPSkuItem FindItem(string sku)
	{
		IAPSkuItem[] allItems = IAPSku.GetAllItems();
		for (int i = 0; i < allItems.Length; i++)
		{
			if (string.Equals(allItems[i].sku, sku, StringComparison.OrdinalIgnoreCase))
			{
				return allItems[i];
			}
		}
		Debug.LogError("FindItem not found " + sku);
		return null;
	}

	/// <summary>
	/// Returns the item's consumable flag. An unknown id counts as not consumable.
	/// </summary>
	public static bool IsConsumable(string sku)
	{
		IAPSkuItem iAPSkuItem = IAPSku.FindItem(sku);
		bool result;
		if (iAPSkuItem == null)
		{
			result = false;
		}
		else
		{
			result = iAPSkuItem.consumable;
		}
		return result;
	}

	/// <summary>
	/// Entry point once the store confirms a purchase. The item is granted through its callback
	/// unless it is a non-consumable the player already owns. The player is saved in every case,
	/// even when nothing was granted.
	/// </summary>
	public static void OnPurchasedItem(IAPSkuItem skuItem)
	{
		Debug.Log("OnPurchasedItem " + skuItem.sku);
		// Consumables short-circuit here and never reach the ownership check. For a plane from
		// another nation, the check returns false, so PurchasePlane runs and then skips the grant
		// through its own nation test.
		if (skuItem.consumable || !IAPSku.IsNonConsumablePurchased(skuItem.sku))
		{
			if (skuItem.purchaseItemCallback != null)
			{
				skuItem.purchaseItemCallback(skuItem);
			}
		}
		// Saving right away keeps a granted purchase from being lost if the app closes before the
		// next regular save.
		Player.SaveImmediatelyAfterImportantChange();
	}

	protected static void DumpSkus(List<IAPSkuItem> items)
	{
	}
}
