/*
 * Runs the main menu scene through the Play base class and checks, one test each, how the menu's
 * screens react to clicks, keys and swipes. Tests set PlayerPrefs first, such as coins, owned
 * items and on/off switches, and then give Run commands of the form "click <screen> <method>
 * <argument>", "key", "swipe" or "wait". Results are read from the saved PlayerPrefs, the UI
 * labels and active flags, GameProps, and the lines the service and sound stubs write to the log.
 * Billing is never started with the test store here, so every in-app purchase fails.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the main menu scene does, one test each.</summary>
public class MenuTests : Play
{
	/// <summary>
	/// Counts the live objects that carry a T. It is used to prove that coming back to the menu
	/// does not create a second copy of each manager.
	/// </summary>
	static int Count<T>() where T : Component { return Host.Objects.Count(o => o.GetComponent<T>() != null); }

	[Fact]
	public void MenuStartOwnsFirstItemsAndMakesEachManagerOnce()
	{
		PlayerPrefs.SetInt("IsMusicOn", 1);
		StartLevel();
		Run("click GUI MainMenuButtonClicked", "wait 0.1");
		Assert.Equal("Main Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		// With nothing saved, the first runner and the first city are marked as owned.
		Assert.Equal(1, PlayerPrefs.GetInt("Runner"));
		Assert.Equal(1, PlayerPrefs.GetInt("City"));
		Assert.All(new[] { Count<SoundFxManager>(), Count<AdsManager>(), Count<GoogleAnalyticsV4>(), Count<GameServicesController>(), Count<FBController>(), Count<PushController>() }, n => Assert.Equal(1, n));
		Assert.Contains("Billing: purchasing unavailable", Log);
		// The menu music line appears exactly twice in the log, once for each time the menu is
		// shown.
		Assert.Equal(2, Log.Split("Sound: menu music").Length - 1);
		// These are the values with no upgrades bought; one magnet upgrade raises the 5 to 8 in
		// the test below.
		Assert.Equal(5, GameProps.m_CurrentMagnetPower);
		Assert.Equal(10, GameProps.m_CurrentChestPower);
	}

	[Fact]
	public void HideMainScreenClosesThePanelAfterTheAnimation()
	{
		game.Frame();
		Run("click Menu HideMainScreen", "wait 0.5", "click Menu HideMainScreen");
		// The second click, 0.5 s after the first, leaves the panel in its Hide animation. It
		// closes only after another 0.42 s, and Character Select must exist exactly once.
		Assert.Equal("Hide", game.Find("Main Panel").GetComponent<Animator>().state);
		Run("wait 0.42");
		Assert.False(Active("Main Panel"));
		Assert.True(Active("Character Select"));
		Assert.Single(Host.Objects, o => o.name == "Character Select");
	}

	[Fact]
	public void CarouselCentresItemAndPricesWhatIsNotOwned()
	{
		game.Frame();
		Run("click Menu HideMainScreen", "wait 1", "click Menu ChangeObject 1");
		Assert.Equal("Ninja", Label("Character Select", "Title"));
		Assert.Equal("1000", Label("Buy", "Price"));
		Assert.Equal(0, game.Find("Ninja").transform.localPosition.x);
		// The item in focus sits at x 0 and the item before it at -470, so the carousel items are
		// 470 apart.
		Assert.Equal(-470, game.Find("Runner").transform.localPosition.x);
		Run("key LeftArrow");
		Assert.Equal("Runner", Label("Character Select", "Title"));
		// The Runner is owned from the start, so no Buy button is shown for it.
		Assert.False(Active("Buy"));
		Run("swipe left", "swipe left");
		Assert.Equal("Robot", Label("Character Select", "Title"));
		Assert.False(game.Find("Character Select").transform.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void BuyItemTakesCoinsOrAsksForMore()
	{
		PlayerPrefs.SetInt("Coins", 1500);
		game.Frame();
		Run("click Menu HideMainScreen", "wait 1", "click Menu ChangeObject 1", "click Menu BuyItem Price");
		// The Ninja costs 1000, so 1500 leaves 500 and the Ninja is marked as owned.
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Ninja"));
		Assert.Equal("500", Label("Character Select", "Coins"));
		Assert.False(Active("Buy"));
		Run("click Menu ChangeObject 1", "click Menu BuyItem Price");
		// The next item costs more than the 500 left, so no coins are taken and the Need Coins
		// panel opens.
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		Assert.True(Active("Need Coins"));
		Run("click NeedCoin CloseGoods");
		Assert.False(Active("NeedCoin"));
		Run("click Menu BuyItem Price", "key Escape");
		Assert.False(Active("NeedCoin"));
	}

	[Fact]
	public void SelectCharacterThenLevelLoadsItsScene()
	{
		PlayerPrefs.SetInt("IsMusicOn", 1);
		PlayerPrefs.SetInt("Forest", 1);
		OpenLevelSelect(2);
		// The Forest is unlocked through its pref. Two steps right reach it, and one step left
		// goes back to the Desert.
		Run("key RightArrow", "key RightArrow");
		Assert.Equal("Forest", Label("Level Select", "Title"));
		Run("key LeftArrow");
		Assert.Equal("Desert", Label("Level Select", "Title"));
		Run("key RightArrow", "click Menu SelectClicked", "wait 0.5");
		Assert.Equal(2, PlayerPrefs.GetInt("ActiveChar"));
		// Selecting loads the chosen level's scene, stops the menu music and shows character 2,
		// the one saved as ActiveChar.
		Assert.Equal("Forest", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Contains("Sound stopped: menu music", Log);
		Assert.True(Player.playerChars[2].activeSelf);
	}

	[Fact]
	public void GameGuidePagesGoBackThroughEveryTabThenQuit()
	{
		OpenLevelSelect(0);
		Run("click Menu OpenGameGuide 0");
		Assert.True(Active("Game Guide 1"));
		Run("click Menu OpenGameGuide 1");
		Assert.True(Active("Game Guide 2") && !Active("Game Guide 1"));
		// Back returns from guide page 2 to page 1. Each Escape then goes up one screen, and only
		// the Escape on the main panel asks the application to quit.
		Run("click Menu BackButtonClicked");
		Assert.True(Active("Game Guide 1"));
		Run("key Escape");
		Assert.True(Active("Level Select"));
		Run("key Escape");
		Assert.True(Active("Character Select"));
		Run("key Escape");
		Assert.True(Active("Main Panel"));
		Assert.False(Application.isQuitRequested);
		Run("key Escape");
		Assert.True(Application.isQuitRequested);
	}

	[Fact]
	public void SettingsToggleSpritePrefsSoundAndMusic()
	{
		game.Frame();
		Run("click Menu SettingsClicked true", "click Settings SoundSwitcher", "click Settings MusicSwitcher", "click Settings NotificationSwitcher", "click Settings GameGuideSwitcher");
		Assert.Equal("on", game.Find("Sound").GetComponent<Image>().sprite.name);
		Assert.True(SoundFxManager.instance.m_IsSoundOn);
		// All four switches start off, so one click each turns them all on, saves 1 and starts the
		// menu music.
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "IsSoundOn", "IsMusicOn", "IsNotificationOn", "GameGuideOn" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Contains("Sound: menu music", Log);
		Run("click Settings MusicSwitcher", "click Settings SoundSwitcher");
		Assert.Equal("off", game.Find("Music").GetComponent<Image>().sprite.name);
		Assert.Contains("Sound stopped: menu music", Log);
		Assert.False(SoundFxManager.instance.m_IsSoundOn);
		Run("key Escape");
		Assert.False(Active("Settings"));
	}

	[Fact]
	public void PowerUpsUpgradeWithCoinsAndBuyPermanentDoubler()
	{
		PlayerPrefs.SetInt("Coins", 10600);
		game.Frame();
		Run("click Menu OpenPowerUps", "click PowerUps UpgradeButtonClicked 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Magnet"));
		Assert.Equal(8, GameProps.m_CurrentMagnetPower);
		Assert.Equal("1000 balls", Label("PowerUps", "Magnet Price"));
		Transform pips = game.Find("Magnet Progress").transform;
		Assert.Equal(2, Enumerable.Range(0, pips.childCount).Count(i => pips.GetChild(i).gameObject.activeSelf));
		Run("click PowerUps UpgradeButtonClicked 4", "click PowerUps UpgradeButtonClicked 4");
		Assert.Equal(1, PlayerPrefs.GetInt("PermanentDoubleCoin"));
		Assert.Equal("Already", Label("PowerUps", "Double Coins State"));
		// The magnet upgrade and the permanent doubler together took 5500 of the 10600. The
		// doubler is then shown as Already, so the second click on it takes nothing more.
		Assert.Equal("5100", Label("PowerUps", "Coins"));
		Run("click PowerUps UpgradeButtonClicked 1", "click PowerUps UpgradeButtonClicked 1", "click PowerUps UpgradeButtonClicked 1");
		// Three more magnet upgrades run past the 5100 left, and the shop asks for more coins.
		Assert.True(Active("Need Coins"));
		Run("click NeedCoin CloseGoods", "key Escape");
		Assert.False(Active("PowerUps"));
	}

	[Fact]
	public void ShopShowsTotalsSwitchesTabsAndAnswersUnpaid()
	{
		PlayerPrefs.SetInt("Cowries", 3);
		game.Frame();
		Run("click Menu OpenShop", "click Shop ChangeTab 1");
		Assert.Equal("3", Label("Shop", "Cowries"));
		Assert.True(Active("Cowrie Packs") && !Active("Coin Packs"));
		Run("click Shop BuyIAP 0");
		// Billing failed to start, so the purchase is refused with a log line and the cowries stay
		// at 3.
		Assert.Contains("BuyConsumable FAIL. Not initialized.", Log);
		Assert.Equal(3, PlayerPrefs.GetInt("Cowries"));
		Run("click Shop CloseShop");
		Assert.False(Active("Shop"));
	}

	[Fact]
	public void RewardsPayWatchedVideoAndShareOnFacebook()
	{
		game.Frame();
		Run("click Menu ShowReward", "click Rewards FreeCoins 1", "wait 0.3", "click Rewards OpenFacebookShare", "click Rewards OpenFacebookInvite", "wait 0.3");
		// The stub plays every ad to the end, so the watched video pays 100 coins, which are saved
		// and shown.
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("100", Label("Rewards", "Coins"));
		Assert.Contains("FB: share https://store.example/runner", Log);
		Assert.Contains("FB: app request", Log);
		Run("key Escape");
		Assert.False(Active("Rewards"));
	}

	[Fact]
	public void LeaderboardAndAchievementsOpenGameServices()
	{
		game.Frame();
		Run("click Menu LeaderboardClicked", "click Menu AchievementsClicked");
		// Right after the clicks nothing is logged yet; both screens open within the next 0.3 s.
		Assert.DoesNotContain("Social: leaderboards", Log);
		Run("wait 0.3");
		Assert.Contains("Social: leaderboards", Log);
		Assert.Contains("Social: achievements", Log);
	}

	[Fact]
	public void RateUsOpensTheStorePage()
	{
		game.Frame();
		Run("click Menu RateUsClicked", "wait 0.3");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Log);
	}

	[Fact]
	public void NumberKeysPlayPowerUpSoundsOnSelectScreens()
	{
		PlayerPrefs.SetInt("IsSoundOn", 1);
		game.Frame();
		Run("key Alpha1");
		// On the main panel the number keys play nothing. On the select screens, keys 1 to 4 play
		// the shield, coin doubler, magnet and chest sounds in that order.
		Assert.DoesNotContain("Sound: shield", Log);
		Run("click Menu HideMainScreen", "wait 1", "key Alpha1", "key Alpha2", "key Alpha3", "key Alpha4");
		foreach (string s in new[] { "shield", "coin doubler", "magnet", "chest" }) Assert.Contains("Sound: " + s, Log);
	}
}
