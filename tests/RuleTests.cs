/*
 * Each test starts a fresh seeded game through Play, sets PlayerPrefs or places pooled objects
 * straight in front of the player, advances frames, then checks the player, the game state, GUI
 * counters, panel labels or the captured log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using State = GameManager.GameState;

/// <summary>The rules, branches and error paths that the scenes rest on.</summary>
public class RuleTests : Play
{
	/// <summary>
	/// Half a unit ahead in the player's own lane, so the next frame picks the coin up.
	/// </summary>
	GameObject Coin() { return Ahead(ObjectPoolingManager.instance.coinPool.GetObject(), Player.currentLane, 0.5f); }

	[Fact]
	public void SwipeAngleBandsOfMouseAndTouch()
	{
		StartLevel();
		// Drag is the mouse path and Swipe the touch path; this steep down-left vector leaves the
		// lane at 1 and starts neither a roll nor a jump.
		game.Drag(new Vector2(-0.5f, -1));
		game.Swipe(new Vector2(-0.5f, -1));
		Assert.Equal(1, Player.currentLane);
		Assert.False(Player.isRolling || Player.hasJumpedFromGround);
		// Mostly sideways, so the mouse drag counts as a move left.
		game.Drag(new Vector2(-1, -0.5f));
		Assert.Equal(0, Player.currentLane);
		game.Swipe(new Vector2(0.5f, 1));
		Assert.True(Player.hasJumpedFromGround);
		game.Swipe(new Vector2(1, 0.5f));
		Assert.Equal(1, Player.currentLane);
	}

	[Fact]
	public void LanesStopAtTheEdgesAndSideWallsSendBack()
	{
		StartLevel();
		// The second left is ignored at the edge lane 0, whose x is -8.
		Run("drag left", "drag left", "wait 0.3");
		Assert.Equal(0, Player.currentLane);
		Assert.Equal(-8, Player.transform.position.x);
		// A rock in lane 1 at the player's z bounces the right move back to lane 0 without ending
		// the run.
		Ahead(ObjectPoolingManager.instance.RockPool[0].GetObject(), 1, 0);
		Run("drag right", "wait 0.5");
		Assert.Equal(0, Player.currentLane);
		Assert.Equal(-8, Player.transform.position.x);
		Assert.Equal(State.Playing, GameManager.gameState);
	}

	[Fact]
	public void ReviveWithoutEnoughCowriesAsksForMore()
	{
		PlayerPrefs.SetInt("Cowries", 1);
		StartLevel();
		WaitFor(() => Active("Revive"));
		Run("click GUI Revive");
		Assert.True(Active("Need Cowries") && Active("Revive"));
		// The failed revive spends nothing, and the game stays over.
		Assert.Equal(1, PlayerPrefs.GetInt("Cowries"));
		Assert.Equal(State.GameOver, GameManager.gameState);
		Run("pause", "resume");
		Assert.False(Active("Pause"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void UpgradeAtTheTopLevelDoesNothing()
	{
		PlayerPrefs.SetInt("Coins", 9000);
		// Chest level 4 is the top, so the upgrade keeps all 9000 coins.
		PlayerPrefs.SetInt("Chest", 4);
		PlayerPrefs.SetInt("CoinDoubler", 0);
		game.Frame();
		Run("click Menu OpenPowerUps", "click PowerUps UpgradeButtonClicked 0");
		Assert.Equal("Upgraded", Label("PowerUps", "Chest Price"));
		Assert.Equal("Fully", Label("PowerUps", "Chest Next"));
		Assert.Equal(9000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(50, GameProps.m_CurrentChestPower);
	}

	[Fact]
	public void DoublersMultiplyCoins()
	{
		PlayerPrefs.SetInt("PermanentDoubleCoin", 1);
		StartLevel();
		int coins = GamePlayGUI.instance.coinsCollected;
		Coin();
		game.Frame();
		Assert.Equal(coins + 2, GamePlayGUI.instance.coinsCollected);
		PlayerPowerManager.instance.EnableCoinDoubler();
		Coin();
		game.Frame();
		// With both doublers, one coin counts 4: 2 from the first pickup plus 4 gives 6.
		Assert.Equal(coins + 6, GamePlayGUI.instance.coinsCollected);
	}

	[Fact]
	public void CoinAchievementIsReportedOnceByThePickupThatPassesIt()
	{
		PlayerPrefs.SetInt("CollectedCoins", 98);
		StartLevel();
		Assert.Equal(0, GamePlayGUI.instance.coinsCollected);
		// Pooled coins are hidden so only placed ones are counted.
		foreach (GameObject c in ObjectPoolingManager.instance.coinPool.objectArrayList) c.SetActive(false);
		Coin();
		game.Frame();
		Ahead(Object.Instantiate(PowerUpGenerator.instance.powerUps[3]), Player.currentLane, 0.5f);
		game.Frame();
		Assert.Equal(11, GamePlayGUI.instance.coinsCollected);
		for (int i = 0; i < 3; i++) { Coin(); game.Frame(); }
		// 98 + 1 coin + 10 from the power-up passes 100 once; the next three coins must not report
		// again.
		Assert.Equal(1, Log.Split("ACHIEVEMENT_COLLECT_100_COINS_ID").Length - 1);
	}

	[Fact]
	public void BillingPaysOnlyWhenATestSwitchesItOn()
	{
		// On the fake store, the 50-cowrie pack shows $0.01 and its purchase adds 50 cowries.
		StandardPurchasingModule.Instance().useFakeStoreAlways = true;
		game.Frame();
		Run("click Menu OpenShop", "click Shop ChangeTab 1", "click Shop BuyIAP 1");
		Assert.Equal("$0.01", Label("Shop", "50 cowries price"));
		Assert.Equal(50, PlayerPrefs.GetInt("Cowries"));
		Assert.Equal("50", Label("Shop", "Cowries"));
	}
}
