/*
 * Runs level scenes through the Play base class and checks, one test each, the player, the track,
 * power-ups, scoring, crashing, pausing and notifications, plus SmoothRandom. Each test sets the
 * PlayerPrefs it needs before StartLevel or the first frame, so they are in place when the scene
 * starts. It then drives input as script strings passed to Run, steps frames with game.Frame,
 * Host.Frame or WaitFor, and reads the results back from the managers' instances, from UI labels
 * and from the log. The Social, notification and sound outcomes are matched against the exact
 * lines the stubs write, so changing a logged text breaks these asserts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

/// <summary>What the level scenes do, one test each, and SmoothRandom.</summary>
public class LevelTests : Play
{
	/// <summary>
	/// Copies power-up prefab number index and passes it to Ahead with the player's current lane
	/// and 0.5. The asserts below show 0 is the magnet, 1 the shield, 2 the coin doubler and 3 the
	/// chest.
	/// </summary>
	GameObject Power(int index) { return Ahead(Object.Instantiate(PowerUpGenerator.instance.powerUps[index]), Player.currentLane, 0.5f); }
	/// <summary>
	/// Takes the coin from the pool instead of instantiating it, so being picked up shows as the
	/// object going inactive.
	/// </summary>
	GameObject Coin(int lane, float dz) { return Ahead(ObjectPoolingManager.instance.coinPool.GetObject(), lane, dz); }
	int Coins { get { return GamePlayGUI.instance.coinsCollected; } }

	[Fact]
	public void RunStartsByItselfAndSpeedsUp()
	{
		StartLevel();
		Assert.Equal(State.Playing, GameManager.gameState);
		Assert.Equal("Run", Player.GetComponent<Animator>().state);
		Assert.True(Active("In Game") && Active("Tutorial"));
		float speed = GameManager.instance.playerStartSpeed;
		Run("wait 2");
		Assert.Equal(speed + 1, GameManager.instance.playerStartSpeed);
	}

	[Fact]
	public void TrackIsLaidAheadAndRecycled()
	{
		PlayerPrefs.SetInt("GameGuideOn", 1);
		PlayerPrefs.SetInt("Shield", 4);
		StartLevel();
		Power(1);
		game.Frame();
		Transform rock = ObjectPoolingManager.instance.RockPool[0].transform.GetChild(0);
		float firstZ = rock.position.z;
		string[] powers = PowerUpGenerator.instance.powerUps.Select(p => p.name + "(Clone)").ToArray();
		HashSet<GameObject> seen = new HashSet<GameObject>();
		int most = 0;
		// Runs 960 frames. On each frame it records which power-up clones exist and the largest
		// number seen at one time.
		for (int i = 0; i < 16 * 60; i++)
		{
			game.Frame();
			GameObject[] now = Host.Objects.Where(o => powers.Contains(o.name)).ToArray();
			seen.UnionWith(now);
			most = System.Math.Max(most, now.Length);
		}
		// There is never more than one power-up clone at a time, yet at least two different ones
		// appear, so new ones keep spawning after the first is used.
		Assert.Equal(1, most);
		Assert.True(seen.Count >= 2);
		Assert.Equal(State.Playing, GameManager.gameState);
		Transform all = game.Find("All Blocks").transform;
		// The first two blocks are always the tutorial block and the first block; every block
		// after them is one of the A, B or C prefabs.
		Assert.Equal(new[] { "Tutorial Block(Clone)", "First Block(Clone)" }, new[] { all.GetChild(0).name, all.GetChild(1).name });
		Assert.All(Enumerable.Range(2, all.childCount - 2), i => Assert.Matches("^Block [ABC]", all.GetChild(i).name));
		// GameGuideOn was set to 1 before the run and is 0 afterwards, so the guide turns itself
		// off once shown.
		Assert.Equal(0, PlayerPrefs.GetInt("GameGuideOn"));
		Assert.Equal(4, PlatformManager.instance.platformArrayList.Count);
		// Exactly four platforms remain, and none lies more than 130 behind the player, so the old
		// ones are moved forward rather than left behind.
		Assert.All(PlatformManager.instance.platformArrayList.Cast<GameObject>(), p => Assert.True(p.transform.position.z > Player.transform.position.z - 130));
		Assert.True(rock.position.z > firstZ, "a pooled rock is placed again");
		// Checks the shader's _QOffset on the shared platform material, negated and compared to
		// five decimal places.
		Assert.Equal(0.002f, -game.Find("Platform(Clone)").GetComponent<Renderer>().sharedMaterial.GetVector("_QOffset").y, 5);
		BlockScript[] blocks = Host.Objects.Select(o => o.GetComponent<BlockScript>()).Where(b => b != null).ToArray();
		// Compares each spawned block's left lane, from the third block on, with the left lane of
		// its prefab. Both outcomes must occur, so some blocks keep their built layout and others
		// are changed after spawning.
		bool[] asBuilt = blocks.Skip(2).Select(b => b.leftLaneItem.SequenceEqual(BlockManager.instance.blockPrefabs.First(p => b.name == p.name + "(Clone)").GetComponent<BlockScript>().leftLaneItem)).ToArray();
		Assert.Contains(true, asBuilt);
		Assert.Contains(false, asBuilt);
		GameObject[] ahead = ObjectPoolingManager.instance.coinPool.objectArrayList.Cast<GameObject>().Where(c => c.activeSelf && c.transform.position.z > Player.transform.position.z + 14).ToArray();
		Assert.NotEmpty(ahead);
		foreach (GameObject coin in ahead)
		{
			Vector3 p = coin.transform.position;
			BlockScript b = blocks.Last(k => k.transform.position.z <= p.z);
			// Maps x to a lane, where lanes are 8 apart and centred on 0: x = -8 gives index 0
			// (left), 0 gives 1 (centre), 8 gives 2 (right). The slot is the distance past the
			// block's start, less 16, in steps of 16; a block at z 100 with a coin at z 140 gives
			// (140 - 100 - 16) / 16 = 1.5, so slot 1. No coin may lie in a slot the block marks as
			// holding an item.
			ItemType[] lane = new[] { b.leftLaneItem, b.centerLaneItem, b.rightLaneItem }[(int)(p.x / 8) + 1];
			Assert.Equal(ItemType.None, lane[(int)((p.z - b.transform.position.z - 16) / 16)]);
		}
	}

	[Fact]
	public void SteeringChangesLanesJumpsAndDrops()
	{
		StartLevel();
		Run("drag right", "wait 0.4");
		// Lane 2 puts the player at x = 8, which matches the formula at 564.
		Assert.Equal(2, Player.currentLane);
		Assert.Equal(8, Player.transform.position.x);
		Assert.True(Camera.main.transform.position.x > 0);
		Run("swipe left", "wait 0.4");
		Assert.Equal(0, Player.transform.position.x);
		Run("drag up", "wait 0.1");
		Assert.Equal("Jump", Player.GetComponent<Animator>().state);
		Assert.True(Player.transform.position.y > 2);
		// Dragging down during the jump lands the player on the ground within 0.15 s.
		Run("drag down", "wait 0.15");
		Assert.Equal(0, Player.transform.position.y);
		Run("drag up", "wait 1");
		Assert.Equal("Run", Player.GetComponent<Animator>().state);
	}

	[Fact]
	public void CoinsCountAndScoreIsTheDistance()
	{
		PlayerPrefs.SetInt("CollectedCoins", 99);
		StartLevel();
		int before = Coins;
		GameObject coin = Coin(1, 0.5f);
		game.Frame();
		Assert.False(coin.activeSelf);
		// CollectedCoins starts at 99, so this pickup brings the lifetime total to 100, which is
		// why the 100-coin achievement line is expected.
		Assert.Equal(before + 1, Coins);
		Assert.Equal(Coins.ToString(), Label("In Game", "Coins"));
		Assert.Contains("Social: achievement ACHIEVEMENT_COLLECT_100_COINS_ID at 100%", Log);
		WaitFor(() => GamePlayGUI.instance.score >= 97, 3);
		Host.Frame(0.1f);
		Assert.True(GamePlayGUI.instance.score > 100);
		// The score is the distance run: (int)(z - 2), so a player at z 104.7 scores 102.
		Assert.Equal((int)(Player.transform.position.z - 2), GamePlayGUI.instance.score);
		Assert.Contains("Social: achievement ACHIEVEMENT_RUN_100_METER_ID at 100%", Log);
	}

	[Fact]
	public void PowerUpsLastTheirUpgradedTime()
	{
		PlayerPrefs.SetInt("Shield", 4);
		StartLevel();
		Power(1);
		game.Frame();
		// Shield level 4 gives the shield effect its 17Sec state. A revive later gives 3Sec.
		Assert.Equal("17Sec", Player.shieldSFX.state);
		GameObject rock = Ahead(ObjectPoolingManager.instance.RockPool[0].GetObject(), 1, 1);
		Run("wait 0.05");
		Assert.False(rock.activeSelf);
		int coins = Coins;
		Power(3);
		game.Frame();
		// The chest adds 10 coins. With the doubler on, one coin then adds 2, which gives the
		// total of coins + 12.
		Assert.Equal(coins + 10, Coins);
		Power(2);
		Run("wait 0.05");
		Coin(1, 0.5f);
		game.Frame();
		Assert.Equal(coins + 12, Coins);
		Power(0);
		game.Frame();
		Assert.Equal("RunWithMagnet", Player.GetComponent<Animator>().state);
		Assert.True(Player.magnetObject[0].activeSelf && Active("Magnet Bar"));
		// The coin is placed in lane 0, away from the player's lane, so only the magnet can pull
		// it in.
		GameObject far = Coin(0, 8);
		Run("wait 0.5");
		Assert.False(far.activeSelf);
		Assert.True(GamePlayGUI.instance.m_MagnetdBar.m_FillBar.fillAmount < 0.95f);
		// By now the magnet and the doubler have run out, but the upgraded shield has not.
		Run("wait 4.6");
		Assert.False(PlayerPowerManager.instance.isMagnetEnabled || PlayerPowerManager.instance.isCoinDoublerEnabled);
		Assert.False(Active("Magnet Bar"));
		Assert.True(PlayerPowerManager.instance.isShieldEnabled);
		Assert.Equal(State.Playing, GameManager.gameState);
	}

	[Fact]
	public void CrashOffersReviveThenGameOverSavesTheRun()
	{
		PlayerPrefs.SetInt("Cowries", 10);
		PlayerPrefs.SetInt("IsSoundOn", 1);
		PlayerPrefs.SetInt("CollectedCoins", 500);
		StartLevel(1);
		WaitFor(() => Active("Revive"));
		Assert.Equal("Die", Player.GetComponent<Animator>().state);
		Assert.Contains("Sound: death", Log);
		Run("click GUI Revive");
		// Starts with 10 cowries; the first revive leaves 8. The second offer's label is checked
		// as shown.
		Assert.Equal(8, PlayerPrefs.GetInt("Cowries"));
		Assert.Equal(State.Playing, GameManager.gameState);
		Assert.Equal("3Sec", Player.shieldSFX.state);
		WaitFor(() => Active("Revive"));
		Assert.Contains("Revive with 6", Label("Revive", "Revive Price"));
		Run("click GUI CancelRevive");
		int score = GamePlayGUI.instance.score;
		// Game over saves this run's score and coins, adds them to CollectedCoins (500 + run
		// coins), and counts one revive.
		Assert.Equal(score, PlayerPrefs.GetInt("Score"));
		Assert.Equal(score.ToString(), Label("Game Over", "Best"));
		Assert.Equal(Coins, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(500 + Coins, PlayerPrefs.GetInt("CollectedCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("RevCount"));
		Assert.True(Active("Ninja"));
		Assert.Contains("Social: score " + score + " reported to leaderboard_best_run", Log);
	}

	[Fact]
	public void PauseResumeRestartAndLeaveFromGameOver()
	{
		StartLevel();
		Run("key Escape");
		float z = Player.transform.position.z;
		Run("wait 1");
		// Escape pauses: timeScale is 0, and the player has not moved during a full second of
		// waiting.
		Assert.True(Active("Pause") && Time.timeScale == 0 && z == Player.transform.position.z);
		Run("click GUI ShowPause false", "pause", "resume");
		// The game is still paused after going to the background and coming back; returning does
		// not resume play.
		Assert.Equal(State.Pause, GameManager.gameState);
		Run("click GUI RestartButtonClicked", "wait 0.2");
		Assert.Equal(1, Time.timeScale);
		// Restart sets timeScale back to 1 and puts the player near the start of the track.
		Assert.True(Player.transform.position.z < 15);
		WaitFor(() => Active("Revive"));
		// From game over it opens and closes the shop, opens the rewards, closes them with Escape,
		// and then opens the settings.
		Run("click GUI CancelRevive", "click GUI ShowShop true", "click Shop CloseShop", "click GUI ShowReward true", "key Escape", "click GUI ShowSettings true");
		Assert.True(Active("Settings") && !Active("Rewards"));
		// The first Escape closes the settings; the second leaves the level for the main menu.
		Run("key Escape", "key Escape", "wait 0.1");
		Assert.Equal("Main Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void BackgroundSchedulesReminderAndReturnCancelsIt()
	{
		PlayerPrefs.SetInt("IsNotificationOn", 1);
		game.Frame();
		Run("pause");
		// Going to the background schedules reminder #1 for 43200 s, that is 12 h; coming back
		// cancels it.
		Assert.Contains("Notifications: #1 in 43200 s, 1 pending", Log);
		Run("resume");
		Assert.Contains("Notifications: #1 cancelled, 0 pending", Log);
	}

	[Fact]
	public void SmoothRandomChangesSmoothly()
	{
		game.Frame();
		Vector3 a = SmoothRandom.GetVector3(100);
		float f = SmoothRandom.Get(100);
		Run("wait 0.1");
		Vector3 b = SmoothRandom.GetVector3(100);
		Run("wait 20");
		Vector3 c = SmoothRandom.GetVector3(100);
		// Over 0.1 s the vector moves less than 0.3, but after 20 s more it has moved further, so
		// the values drift smoothly instead of jumping.
		Assert.True((b - a).magnitude < 0.3f && (c - a).magnitude > 0.3f, a + " " + b + " " + c);
		Assert.NotEqual(f, SmoothRandom.Get(100));
	}
}
