/*
 * Checks the store side of the game: the product catalogue, unlocking with money, coin-priced stat
 * upgrades, coin and shield packs, ad removal, restore and rewarded videos. IAP.SetPaid decides
 * whether a store purchase succeeds, so most tests click once unpaid and then again paid. Results
 * are read back from player prefs and from the UIManager fields.
 */
using Sdkbox;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
	const string Play = "UIManager.OnMainMenuPlayNextClicked", Next = "VehicleSelection.OnNextVehicleClicked";

	[Fact]
	public void CatalogueListsTheStoreProducts ()
	{
		IAPManager store = IAPManager.Instance;
		Assert.Equal (9, store.GetAllProducts ().Count);
		IAPPackage noAds = store.GetPackage ("NoAds");
		Assert.Equal ("com.example.robots.noads", noAds.productID);
		Assert.False (noAds.isConsumable);
		Assert.True (store.GetPackage ("Bag_of_Coins").isConsumable);
		Assert.Null (store.GetPackage ("Robo9"));

		IAPPackage reported = null;
		bool? status = null;
		// The handler is attached before the purchase because the asserts right after it need the
		// report already set. An unpaid purchase of Robo2 reports its package with a false status.
		store.OnProductPurchased += (package, ok, error) => { reported = package; status = ok; };
		store.PurchaseProduct ("Robo2");
		Assert.Equal ("Robo2", reported.name);
		Assert.False (status);
	}

	[Fact]
	public void UnlockWithMoneyOnlyWhenPaid ()
	{
		// Unpaid, the money unlock of vehicle 1 changes neither buy1 nor its fire rate. Once paid,
		// vehicle 2 unlocks and gets its bought stats in place of the first launch defaults.
		Do (Play, Next, "VehicleSelection.OnMoney");
		Assert.Equal (0, Int ("buy1"));
		Assert.Equal (0.45f, PlayerPrefs.GetFloat ("FireRate1"));
		IAP.SetPaid (true);
		Do (Next, "VehicleSelection.OnMoney");
		Assert.Equal (1, Int ("buy2"));
		Assert.Equal (0.2f, PlayerPrefs.GetFloat ("FireRate2"));
		Assert.Equal (6, Int ("MissileNum2"));
		Assert.Equal (30, Int ("BulletDamage2"));
		Assert.Equal (70, Int ("MissileDamage2"));
		Assert.Equal (4, Int ("PlayerHealth2"));
		Assert.False (Shown ("BuyPopUp"));
		Assert.True (Shown ("NextButton"));
	}

	[Fact]
	public void UpgradeTakesThePriceAndRaisesIt ()
	{
		// Vehicle 0 is owned from the start. The first fire rate upgrade costs 500, so 600 coins
		// become 100, and the price rises to 1500. The second click cannot pay 1500 out of 100
		// coins, so nothing changes.
		PlayerPrefs.SetInt ("TotalCoins", 600);
		Do (Play, "UIManager.OnShopClicked", "UIManager.OnFireRate");
		Assert.True (Shown ("ShopMenu"));
		Assert.False (Shown ("VehicleSelection"));
		Assert.Equal (0.4f, PlayerPrefs.GetFloat ("FireRate0"));
		Assert.Equal (100, Int ("TotalCoins"));
		Assert.Equal (1500, Int ("FireRateCoins"));
		UIManager ui = UIManager.SharedInstance;
		Assert.Equal (" 100", ui.totalCoins.text);
		Assert.Equal ("1500", ui.frTxt.text);
		Assert.Equal ("2", ui.sheildText.text);
		Assert.Equal (0.6f, ui.fireRateImg.fillAmount, 3);
		Assert.Equal (2f / 6f, ui.missileNoImg.fillAmount, 3);
		Do ("UIManager.OnFireRate");
		Assert.Equal (0.4f, PlayerPrefs.GetFloat ("FireRate0"));
		Assert.Equal (100, Int ("TotalCoins"));
		Do ("UIManager.OnBackShop");
		Assert.True (Shown ("VehicleSelection"));
		Assert.False (Shown ("ShopMenu"));
	}

	[Theory]
	[InlineData ("OnFireRate", "FireRate", 0)]
	[InlineData ("OnFireRate", "FireRate", 1)]
	[InlineData ("OnFireRate", "FireRate", 2)]
	[InlineData ("OnMissileNum", "MissileNum", 0)]
	[InlineData ("OnMissileNum", "MissileNum", 1)]
	[InlineData ("OnMissileNum", "MissileNum", 2)]
	[InlineData ("OnBulletDamage", "BulletDamage", 0)]
	[InlineData ("OnBulletDamage", "BulletDamage", 1)]
	[InlineData ("OnBulletDamage", "BulletDamage", 2)]
	[InlineData ("OnMissileDamage", "MissileDamage", 0)]
	[InlineData ("OnMissileDamage", "MissileDamage", 1)]
	[InlineData ("OnMissileDamage", "MissileDamage", 2)]
	[InlineData ("OnHealth", "PlayerHealth", 0)]
	[InlineData ("OnHealth", "PlayerHealth", 1)]
	[InlineData ("OnHealth", "PlayerHealth", 2)]
	public void EachUpgradeStepsToItsTopThenDisablesItsButton (string upgrade, string stat, int robot)
	{
		PlayerPrefs.SetInt ("TotalCoins", 100000);
		PlayerPrefs.SetInt ("buy1", 1);
		PlayerPrefs.SetInt ("buy2", 1);
		Do (Play);
		for (int i = 0; i < robot; i++)
			Do (Next);
		Do ("UIManager.OnShopClicked");
		UIManager ui = UIManager.SharedInstance;
		// The integer tables are cast to float so that a single Assert.Equal can compare them with
		// either the float or the int pref.
		var (table, button) = stat switch {
			"FireRate" => (ui.fireRate, ui.fireBtn),
			"MissileNum" => (System.Array.ConvertAll (ui.missileNo, v => (float)v), ui.missileBtn),
			"BulletDamage" => (System.Array.ConvertAll (ui.bulletDamage, v => (float)v), ui.bulletBtn),
			"MissileDamage" => (System.Array.ConvertAll (ui.missileDamage, v => (float)v), ui.missileDmgBtn),
			_ => (System.Array.ConvertAll (ui.playerHealth, v => (float)v), ui.healthBtn),
		};
		// Each robot holds three consecutive levels in its table, so robot 2 at step 1 reads index
		// 7. The shared "<stat>Coins" price goes 1500, then 2500. The button stays enabled after
		// step 1 and is disabled once step 2 reaches the top.
		for (int step = 1; step <= 2; step++) {
			Do ("UIManager." + upgrade);
			Assert.Equal (table [robot * 3 + step], stat == "FireRate" ? PlayerPrefs.GetFloat (stat + robot) : Int (stat + robot));
			Assert.Equal (500 + 1000 * step, Int (stat + "Coins"));
			Assert.Equal (step < 2, button.GetComponent<Button> ().interactable);
		}
	}

	[Fact]
	public void NoUpgradeOnALockedRobot ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 100000);
		// Robot 1 is not bought, so both upgrades leave its health at 9, its missiles at 3 and the
		// 100000 coins untouched. All five buttons are disabled.
		Do (Play, Next, "UIManager.OnShopClicked", "UIManager.OnHealth", "UIManager.OnMissileNum");
		Assert.Equal (9, Int ("PlayerHealth1"));
		Assert.Equal (3, Int ("MissileNum1"));
		Assert.Equal (100000, Int ("TotalCoins"));
		UIManager ui = UIManager.SharedInstance;
		foreach (GameObject button in new[] { ui.fireBtn, ui.missileBtn, ui.bulletBtn, ui.missileDmgBtn, ui.healthBtn })
			Assert.False (button.GetComponent<Button> ().interactable);
	}

	[Fact]
	public void ShopTabsSwitch ()
	{
		Do (Play, "UIManager.OnShopClicked", "UIManager.OnSheild");
		Assert.True (Shown ("SheildShop"));
		Assert.False (Shown ("CoinShop"));
		Do ("UIManager.OnCoins");
		Assert.True (Shown ("CoinShop"));
		Assert.False (Shown ("SheildShop"));
	}

	[Theory]
	[InlineData ("OnShopForCoins:0", "TotalCoins", 4000)]
	[InlineData ("OnShopForCoins:1", "TotalCoins", 10000)]
	[InlineData ("OnShopForCoins:2", "TotalCoins", 18000)]
	[InlineData ("OnShopForSheilds:0", "Sheilds", 10)]
	[InlineData ("OnShopForSheilds:1", "Sheilds", 25)]
	[InlineData ("OnShopForSheilds:2", "Sheilds", 50)]
	public void PacksAddTheirAmountOnlyWhenPaid (string click, string key, int amount)
	{
		// The amount is compared to the value before the click, so the seeded two shields do not
		// upset the shield cases.
		int before = Int (key);
		Do ("UIManager." + click);
		Assert.Equal (before, Int (key));
		IAP.SetPaid (true);
		Do ("UIManager." + click);
		Assert.Equal (before + amount, Int (key));
	}

	[Fact]
	public void RemoveAdsHidesAdsAlsoOnTheNextLaunch ()
	{
		Do ("UIManager.OnRemoveAdsClick");
		Assert.Equal (0, Int ("noads"));
		IAP.SetPaid (true);
		Do ("UIManager.OnRemoveAdsClick");
		Assert.Equal (1, Int ("noads"));
		Assert.DoesNotContain ("ad shown", Output (Play));
		// hideAds is cleared before Relaunch, so it can only be true afterwards if the launch
		// reads the stored noads pref back.
		ConsoliAds.Instance.hideAds = false;
		Relaunch ();
		Assert.True (ConsoliAds.Instance.hideAds);
	}

	[Fact]
	public void RestoreAppliesTheOwnedProductsOnly ()
	{
		// Products are bought while paid and then the prefs are wiped. Restore after a relaunch
		// brings back the two robots, the fire rate of robot 1 and noads, but not the consumable
		// coins. With paid cleared and the prefs wiped again, restore grants nothing.
		IAP.SetPaid (true);
		foreach (string product in new[] { "Robo2", "Robo3", "NoAds", "Chest_of_Coins" })
			IAPManager.Instance.PurchaseProduct (product);
		PlayerPrefs.DeleteAll ();
		Relaunch ();
		Do ("UIManager.OnRestoreClick");
		Assert.Equal (1, Int ("buy1"));
		Assert.Equal (1, Int ("buy2"));
		Assert.Equal (1, Int ("noads"));
		Assert.Equal (0.25f, PlayerPrefs.GetFloat ("FireRate1"));
		Assert.Equal (0, Int ("TotalCoins"));
		IAP.SetPaid (false);
		PlayerPrefs.DeleteAll ();
		Do ("UIManager.OnRestoreClick");
		Assert.Equal (0, Int ("buy1"));
	}

	[Fact]
	public void RewardedVideosPayOncePerVideo ()
	{
		// With closeVideos set, every video is closed early and pays nothing: shields stay at 2
		// and coins at 0. Each later watched video pays only its own reward, 50 coins or one
		// shield.
		ConsoliAds.Instance.closeVideos = true;
		Do ("UIManager.OnMainMenuEarnCashClicked", "UIManager.OnShopEarnShieldClicked", "UIManager.OnShopEarnShieldClicked");
		ConsoliAds.Instance.closeVideos = false;
		Assert.Equal (2, Int ("Sheilds"));
		Do ("UIManager.OnMainMenuEarnCashClicked");
		Assert.Equal (50, Int ("TotalCoins"));
		Do (Play, "UIManager.OnShopClicked", "UIManager.OnShopEarnShieldClicked");
		Assert.Equal (50, Int ("TotalCoins"));
		Assert.Equal (3, Int ("Sheilds"));
		Do ("UIManager.OnMainMenuEarnCashClicked");
		Assert.Equal (100, Int ("TotalCoins"));
		Assert.Equal (3, Int ("Sheilds"));
	}
}
