/*
 * Drives the menu scenes through text commands and checks the player prefs, the shown panels and
 * the captured console output they leave behind. Each test starts from a fresh first launch set up
 * by GameTest. Relaunch keeps the prefs, which lets a test check what carries over to a later
 * launch. Output captures what a command prints, such as OpenURL lines or ad notices. Commands
 * starting with "wait:" or "dialog:" advance time or answer the open rate dialog.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	const string Play = "UIManager.OnMainMenuPlayNextClicked", Next = "VehicleSelection.OnNextVehicleClicked";

	/// <summary>
	/// The first launch writes the default stats. Relaunching afterwards must not overwrite values
	/// the player has changed since, so the 7 shields and the damage of 20 survive.
	/// </summary>
	[Fact]
	public void FirstLaunchSeedsTheStatsOnceAndShowsTheMainMenu ()
	{
		Assert.Equal (0.45f, PlayerPrefs.GetFloat ("FireRate1"));
		Assert.Equal (4, Int ("MissileNum2"));
		Assert.Equal (15, Int ("BulletDamage1"));
		Assert.Equal (30, Int ("MissileDamage0"));
		Assert.Equal (8, Int ("PlayerHealth2"));
		Assert.Equal (500, Int ("MissileNumCoins"));
		Assert.Equal (2, Int ("Sheilds"));
		Assert.Equal (new[] { "MainMenu" }, Scenes.Shown.Where (g => g.activeInHierarchy).Select (g => g.name));
		PlayerPrefs.SetInt ("Sheilds", 7);
		PlayerPrefs.SetInt ("BulletDamage1", 20);
		Relaunch ();
		Assert.Equal (7, Int ("Sheilds"));
		Assert.Equal (20, Int ("BulletDamage1"));
	}

	/// <summary>
	/// The first launch only records the "First" key and shows no prompt. The second launch opens
	/// the prompt after 3.1 seconds, and it is declined there. After that the third launch stays
	/// quiet, because a declined answer is stored as rated too.
	/// </summary>
	[Fact]
	public void RatePromptOpensOnLaterLaunchesUntilRated ()
	{
		Do ("wait:3.1");
		Assert.True (PlayerPrefs.HasKey ("First"));
		Assert.Null (MobileNativeRateUs.Open);
		Relaunch ();
		Do ("wait:3.1", "dialog:DECLINED");
		Relaunch ();
		Do ("wait:3.1");
		Assert.Null (MobileNativeRateUs.Open);
	}

	/// <summary>
	/// RATED and DECLINED both store isRated as 1, and REMIND leaves it at 0. Only RATED opens the
	/// store page. A second click then thanks the player if isRated is 1 and asks again if it is 0.
	/// </summary>
	[Theory]
	[InlineData ("RATED", 1)]
	[InlineData ("DECLINED", 1)]
	[InlineData ("REMIND", 0)]
	public void RateUsStoresTheAnswerAndThanksOnceRated (string answer, int rated)
	{
		string said = Output ("UIManager.OnMainMenuRateUsClicked", "dialog:" + answer);
		Assert.Equal (rated, Int ("isRated"));
		Assert.Equal (answer == "RATED", said.Contains ("OpenURL: market://details?id=com.example.robots"));
		Assert.Contains (rated == 1 ? "Thanks for Support!" : "Like this game?", Output ("UIManager.OnMainMenuRateUsClicked"));
	}

	[Fact]
	public void LikeUsAndMoreGamesOpenTheirAddresses ()
	{
		string said = Output ("UIManager.OnMainMenuLikeUsClicked", "UIManager.OnMainMenuMoreGamesClicked");
		Assert.Contains ("OpenURL: https://www.facebook.com/samplegamestudio/", said);
		Assert.Contains ("OpenURL: " + ConsoliAds.Instance.MoreFunURL (), said);
	}

	[Fact]
	public void PlayOpensVehicleSelection ()
	{
		// VehicleNo is set to 2 beforehand to show that Play resets the selection to vehicle 0.
		PlayerPrefs.SetInt ("VehicleNo", 2);
		string said = Output (Play);
		Assert.True (Shown ("VehicleSelection"));
		Assert.False (Shown ("MainMenu"));
		Assert.True (Get<VehicleCamera> ("Main Camera").enabled);
		Assert.Equal ("btnPress", Get<AudioSource> ("Main Camera").played.name);
		Assert.Equal (0, Int ("VehicleNo"));
		Assert.Contains ("ad shown at placement 0", said);
		Assert.Equal (new[] { true, false, false }, Vehicles ());
	}

	[Fact]
	public void BrowsingShowsTheSelectedVehicleOnlyWithItsPrice ()
	{
		Do (Play, Next);
		Assert.Equal (1, Int ("VehicleNo"));
		Assert.Equal (1, UIManager.SharedInstance.CurrentSelectedVehicle);
		Assert.Equal (new[] { false, true, false }, Vehicles ());
		Assert.Equal ("Unlock in 10000 coins", Get<VehicleSelection> ("VehicleSelection").bcTxt.text);
		Assert.True (Shown ("BuyButton"));
		Assert.False (Shown ("NextButton"));
	}

	/// <summary>
	/// Going back from vehicle 0 wraps to vehicle 2, which shows a money price. Going forward from
	/// vehicle 2 wraps to vehicle 0, which is owned, so Next replaces Buy.
	/// </summary>
	[Fact]
	public void BrowsingWrapsBothWays ()
	{
		Do (Play, "VehicleSelection.OnPreviousVehicleClicked");
		Assert.Equal (2, Int ("VehicleNo"));
		Assert.Equal (new[] { false, false, true }, Vehicles ());
		Assert.Equal ("Unlock in $9.99", Get<VehicleSelection> ("VehicleSelection").bmTxt.text);
		Do (Next);
		Assert.Equal (0, Int ("VehicleNo"));
		Assert.Equal (new[] { true, false, false }, Vehicles ());
		Assert.True (Shown ("NextButton"));
		Assert.False (Shown ("BuyButton"));
	}

	[Fact]
	public void UnlockWithCoins ()
	{
		// With 6000 coins the coin unlock of vehicle 1 leaves 1000 coins and marks buy1 as owned.
		PlayerPrefs.SetInt ("TotalCoins", 6000);
		Do (Play, Next, "VehicleSelection.OnVehicleUnlockClicked");
		Assert.True (Shown ("BuyPopUp"));
		Do ("VehicleSelection.OnCoins");
		Assert.Equal (1, Int ("buy1"));
		Assert.Equal (1000, Int ("TotalCoins"));
		Assert.False (Shown ("BuyPopUp"));
		Assert.True (Shown ("NextButton"));
	}

	[Fact]
	public void TooFewCoinsKeepTheLockAndCrossCloses ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 9000);
		Do (Play, Next, Next, "VehicleSelection.OnVehicleUnlockClicked", "VehicleSelection.OnCoins");
		Assert.Equal (0, Int ("buy2"));
		Assert.Equal (9000, Int ("TotalCoins"));
		Assert.True (Shown ("BuyPopUp"));
		Do ("VehicleSelection.OnCross");
		Assert.False (Shown ("BuyPopUp"));
	}

	[Fact]
	public void BackFromVehicleSelectionHidesTheVehicles ()
	{
		string said = Output (Play, Next, "UIManager.OnVehicleSelectionBackClicked");
		Assert.Equal (3, Int ("VehicleNo"));
		Assert.True (Shown ("MainMenu"));
		Assert.False (Shown ("VehicleSelection"));
		Assert.Null (GameObject.FindWithTag ("VehiclesRepo"));
		// Split gives one more piece than there are matches, so the minus 1 counts the ads: one
		// for Play and one for Back.
		Assert.Equal (2, said.Split ("ad shown").Length - 1);
		Do (Play);
		Assert.Equal (new[] { true, false, false }, Vehicles ());
	}

	[Fact]
	public void NextStartsTheGameWithTheSelectedRobot ()
	{
		// Setting buy1 owns vehicle index 1 in advance, so Next is allowed and spawns the prefab
		// named Robot2. The loading panel stays up until the 0.1 second wait has passed.
		PlayerPrefs.SetInt ("buy1", 1);
		Do (Play, Next, "UIManager.OnVehicleSelectionNextClicked");
		Assert.Equal ("GamePlay", Host.SceneName);
		Assert.True (Shown ("LoadingPanel"));
		Do ("wait:0.1");
		Assert.False (Shown ("LoadingPanel"));
		Assert.Equal ("Robot2(Clone)", GameObject.FindWithTag ("Player").name);
	}

	[Fact]
	public void InitLevelsMakesNumberedLevelButtons ()
	{
		Do ("UIManager.InitLevels");
		GameObject menu = Scenes.Shown.First (g => g.name == "LevelsMenu");
		// LevelsMenu is activated by hand, and the wait lets it build its buttons. The command
		// "2.OnLevelSelected" is sent to the button named "2".
		menu.SetActive (true);
		Do ("wait:0.1");
		Transform levels = menu.transform.GetChild (0);
		Assert.Equal (new[] { "1", "2", "3" }, Enumerable.Range (0, levels.childCount).Select (i => levels.GetChild (i).name));
		Assert.Contains ("Level: 2 is selected.", Output ("2.OnLevelSelected"));
	}

	[Fact]
	public void TemplateHandlersSwitchTheirMenus ()
	{
		UIManager ui = UIManager.SharedInstance;
		Do (Play, "UIManager.OnLevelsMenuBackClicked");
		Assert.True (Shown ("VehicleSelection"));
		Assert.False (Shown ("LevelsMenu"));
		// The three menus are forced on so that each handler can be seen closing its own menu.
		// Game over stays shown until restart is clicked.
		foreach (GameObject menu in new[] { ui.gamePausedMenu, ui.levelClearMenu, ui.gameOverMenu })
			menu.SetActive (true);
		Do ("UIManager.OnPauseMenuResumeClicked", "UIManager.OnLevelClearPlayNextClicked");
		Assert.False (Shown ("PausedMenu") || Shown ("LevelClearMenu"));
		Assert.True (Shown ("GameOverMenu"));
		Do ("UIManager.OnLevelRestartClicked");
		Assert.False (Shown ("GameOverMenu"));
		Do ("UIManager.OnMainMenuClicked");
		Assert.True (Shown ("MainMenu"));
		Assert.Contains ("OnLevelsMenuNextClicked", Output ("UIManager.OnLevelsMenuNextClicked"));
	}
}
