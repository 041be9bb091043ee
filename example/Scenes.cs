// Builds the objects that the scenes would hold in the Unity editor: the main menu and the level
// scenes, with the components, children and field values that the scripts read. Art and sound are
// blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds, when a scene loads, the objects it holds: the menu as one UI root with hidden panels and
/// kept service objects, and each level as manager objects, prefabs for pools and blocks, a player,
/// a camera and a GUI root. The shared builders (Panel, Label, Settings, Shop, Rewards, NeedCoin)
/// give the menu and every level the same layouts, and the child order they create is what scripts
/// read by index.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order matters: the same index names the carousel item, the player's model child built in
	/// Level, and the child of the game-over Characters panel.
	/// </summary>
	public static readonly string[] Characters = { "Runner", "Ninja", "Robot" };
	/// <summary>
	/// Each name becomes both a scene built by Level and an item in the level carousel, so adding a
	/// name adds both.
	/// </summary>
	public static readonly string[] Levels = { "City", "Desert", "Forest" };
	/// <summary>
	/// A single array instance is shared as m_Price by all four upgrade tables, so changing one
	/// element changes every table; its five entries match the five values of each levels array
	/// given to Upgrade.
	/// </summary>
	static readonly int[] UpgradePrices = { 0, 500, 1000, 2000, 4000 };

	/// <summary>Build index 0 is the main menu, then one level scene per level item.</summary>
	public static void Register()
	{
		// Registered first, so the main menu gets build index 0, which Game's LoadScene(0) relies
		// on.
		Host.RegisterScene("Main Menu", MainMenu);
		// Every level scene runs the same builder; they differ only in name and build index.
		foreach (string level in Levels) Host.RegisterScene(level, Level);
	}

	/// <summary>
	/// The parent is set before the object's own active flag. A child built active still stays
	/// hidden in the hierarchy under a hidden panel, and Game.Find skips such objects.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Panels start hidden unless asked otherwise. Game.Show lists only children of UI roots whose
	/// own flag is on.
	/// </summary>
	static GameObject Panel(string name, Transform parent, bool active = false) { return Make(name, parent, active, typeof(RectTransform)); }

	static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Make(name, parent, true, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Picture(string name, Transform parent, bool active = true) { return Make(name, parent, active, typeof(RectTransform), typeof(Image)).GetComponent<Image>(); }

	/// <summary>
	/// Every box built here is a trigger. Overlap is tested per axis against half the summed sizes.
	/// </summary>
	static void Box(GameObject go, string tag, Vector3 center, Vector3 size)
	{
		Collider c = go.AddComponent<Collider>();
		go.tag = tag;
		c.center = center;
		c.size = size;
		c.isTrigger = true;
	}

	/// <summary>
	/// Clips are mono at 44100 samples a second, so length comes back in seconds: 0.2 s gives 8820
	/// samples and a length of 8820 / 44100 = 0.2.
	/// </summary>
	static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

	/// <summary>
	/// Returns the T component so the caller can fill its fields; DoNotDistroy is added before T.
	/// </summary>
	static T Keeper<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject go = Host.Prefab(new GameObject(name));
		go.AddComponent<DoNotDistroy>();
		return go.AddComponent<T>();
	}

	static void MainMenu()
	{
		// Every menu panel is a direct child of this root, so Game.Show reports each one that is
		// shown.
		GameObject menu = Make("Menu", null, true, typeof(RectTransform));
		MainMenuController m = menu.AddComponent<MainMenuController>();
		Transform t = menu.transform;
		// This is the only menu child built active, so it alone shows at load.
		m.m_MainPanel = Make("Main Panel", t, true, typeof(RectTransform), typeof(Animator));
		m.m_Buttons = Panel("Buttons", t);
		m.m_SelectedColor = Color.white;
		// Carousel reads both colours to tint its items, so they must be set before the Carousel
		// calls below.
		m.m_DefaultColor = new Color(0.5f, 0.5f, 0.5f);
		m.m_CharacterSelect = Panel("Character Select", t);
		m.m_Characters = Carousel(m, m.m_CharacterSelect, Characters, m.m_CharacterSelect.AddComponent<CharSelectController>());
		// Three entries, as many as there are Characters.
		m.m_CharacterPrices = new[] { 0, 1000, 2500 };
		m.m_LevelSelect = Panel("Level Select", t);
		// LevelSelectController derives from CharSelectController, so it fits Carousel's coins
		// parameter.
		m.m_Levels = Carousel(m, m.m_LevelSelect, Levels, m.m_LevelSelect.AddComponent<LevelSelectController>());
		m.m_LevelPrices = new[] { 0, 2000, 4000 };
		m.m_BuyButton = Panel("Buy", t);
		// The Buy panel's Cost child holds a Price label starting at "0".
		Label("Price", Panel("Cost", m.m_BuyButton.transform, true).transform, "0");
		m.m_GameGuide1 = Panel("Game Guide 1", t);
		m.m_ButtonsGameGuide1 = Panel("Buttons Game Guide 1", t);
		m.m_GameGuide2 = Panel("Game Guide 2", t);
		m.m_ButtonsGameGuide2 = Panel("Buttons Game Guide 2", t);
		m.m_Settings = Settings(t);
		m.m_Shop = Shop(t);
		m.m_PowerUps = PowerUps(t);
		m.m_RewardMenu = Rewards(t);
		m.m_NeedCoin = NeedCoin(t);

		// One object carries three AudioSources: two looping music tracks and one effects source.
		// The effect clips are not set on any source; PlaySound plays them one-shot through
		// m_Effects.
		SoundFxManager s = Keeper<SoundFxManager>("Sound Manager");
		s.m_MenuMusic = s.gameObject.AddComponent<AudioSource>();
		s.m_MenuMusic.clip = Clip("menu music", 60);
		s.m_InGameMusic = s.gameObject.AddComponent<AudioSource>();
		s.m_InGameMusic.clip = Clip("in-game music", 60);
		// Looping keeps isPlaying true after the 60 s clip ends, so StartMusic does not restart a
		// running track.
		s.m_MenuMusic.loop = s.m_InGameMusic.loop = true;
		s.m_Effects = s.gameObject.AddComponent<AudioSource>();
		s.m_ButtonClickClip = Clip("click", 0.2f);
		s.m_CoinClip = Clip("coin", 0.1f);
		s.m_JumpClip = Clip("jump", 0.3f);
		s.m_DeathClip = Clip("death", 1);
		s.m_ExplosionClip = Clip("explosion", 0.5f);
		s.m_ShieldClip = Clip("shield", 0.5f);
		s.m_MagnetClip = Clip("magnet", 0.5f);
		s.m_CoinDoublerClip = Clip("coin doubler", 0.5f);
		s.m_ChestClip = Clip("chest", 0.5f);
		m.m_SoundManager = s.gameObject;

		AdsManager ads = Keeper<AdsManager>("Ads Manager");
		ads.m_GameID = "1000001";
		// Two reward zones. AdsManager pays m_ZoneCoins[m_ZoneID], so m_ZoneID must be 0 or 1.
		ads.m_ZoneCoins = new[] { 50, 100 };
		m.m_AdsManager = ads.gameObject;
		m.m_GAV4 = Keeper<GoogleAnalyticsV4>("Analytics").gameObject;
		GameServicesController gps = Keeper<GameServicesController>("Game Services");
		gps.m_LeaderBoardID = "leaderboard_best_run";
		m.m_GPS = gps.gameObject;
		FBController fb = Keeper<FBController>("Facebook");
		fb.m_StoreLink = "https://store.example/runner";
		fb.m_InviteMessage = "Come and run with me!";
		m.m_FBC = fb.gameObject;
		// Built through Host.Prefab directly, without the DoNotDistroy that Keeper adds.
		m.m_PushManager = Host.Prefab(new GameObject("Push Manager"));
		m.m_PushManager.AddComponent<PushController>();
	}

	/// <summary>The title Text is child 0 of the items' parent; item 0 starts centred and item 1 beside it, as SetDefault lays them.</summary>
	static GameObject[] Carousel(MainMenuController m, GameObject panel, string[] names, CharSelectController coins)
	{
		// Added first, so the title is child 0; the items follow as children 1 to n and Coins
		// comes last.
		Label("Title", panel.transform, names[0]);
		GameObject[] items = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Only items 0 and 1 are active. Item 2 is built hidden at x 493, scale 0.7, grey,
			// like item 1.
			Image item = Picture(names[i], panel.transform, i < 2);
			item.transform.localPosition = new Vector3(i == 0 ? 0 : 493, 0, 0);
			item.transform.localScale = i == 0 ? Vector3.one : new Vector3(0.7f, 0.7f, 0.7f);
			item.color = i == 0 ? m.m_SelectedColor : m.m_DefaultColor;
			items[i] = item.gameObject;
		}
		coins.m_CoinsText = Label("Coins", panel.transform);
		return items;
	}

	static GameObject Settings(Transform parent)
	{
		GameObject p = Panel("Settings", parent);
		SettingsController s = p.AddComponent<SettingsController>();
		// Index 0 is the "on" sprite and index 1 the "off" sprite.
		s.m_ButtonSprites = new[] { new Sprite { name = "on" }, new Sprite { name = "off" } };
		s.m_SoundButton = Picture("Sound", p.transform).gameObject;
		s.m_MusicButton = Picture("Music", p.transform).gameObject;
		s.m_NotificationButton = Picture("Notifications", p.transform).gameObject;
		s.m_GameGuideButton = Picture("Game Guide", p.transform).gameObject;
		return p;
	}

	/// <summary>Two tabs of cards; each card's child 4, child 0 is its price Text.</summary>
	static GameObject Shop(Transform parent)
	{
		GameObject p = Panel("Shop", parent);
		ShopController s = p.AddComponent<ShopController>();
		s.m_CoinsText = Label("Coins", p.transform);
		s.m_CowriesText = Label("Cowries", p.transform);
		// Tab buttons and tab colours share indexes; tab 0 takes the first colour.
		s.m_TabButtons = new[] { Label("Coins Tab", p.transform, "Coins"), Label("Cowries Tab", p.transform, "Cowries") };
		s.m_TabColors = new[] { new Color(1, 0.8f, 0), new Color(0.5f, 0.5f, 0.5f) };
		s.m_Tabs = new GameObject[2];
		// Card k of tab i names the amount IAPController adds for m_ProductIDs[i][k]: 1000, 5000
		// and 10000 coins, then 10, 50 and 100 cowries.
		string[][] packs = { new[] { "1000 coins", "5000 coins", "10000 coins" }, new[] { "10 cowries", "50 cowries", "100 cowries" } };
		for (int i = 0; i < 2; i++)
		{
			// Only the coin tab starts visible.
			s.m_Tabs[i] = Panel(i == 0 ? "Coin Packs" : "Cowrie Packs", p.transform, i == 0);
			foreach (string pack in packs[i])
			{
				Transform card = Panel(pack, s.m_Tabs[i].transform, true).transform;
				// The four hidden parts fill children 0 to 3, which puts Buy at child 4 and its
				// single label at child 0.
				for (int k = 0; k < 4; k++) Panel("Part " + k, card);
				Label(pack + " price", Panel("Buy", card, true).transform, "Buy");
			}
		}
		return p;
	}

	/// <summary>A PowerUp table each: the price Text's parent holds a second Text at child 1, and m_Progress a pip per level.</summary>
	static GameObject PowerUps(Transform parent)
	{
		GameObject p = Panel("PowerUps", parent);
		PowerUpController c = p.AddComponent<PowerUpController>();
		c.m_CoinsCount = Label("Coins", p.transform);
		c.m_CowriesCount = Label("Cowries", p.transform);
		// Chest levels are coin amounts and the others are seconds. The unit is appended to each
		// value, so 5 becomes "5 s".
		c.m_Chest = Upgrade(p.transform, "Chest", new[] { 10, 20, 30, 40, 50 }, " coins");
		c.m_Magnet = Upgrade(p.transform, "Magnet", new[] { 5, 8, 11, 14, 17 }, " s");
		c.m_Shield = Upgrade(p.transform, "Shield", new[] { 5, 8, 11, 14, 17 }, " s");
		c.m_CoinDoubler = Upgrade(p.transform, "CoinDoubler", new[] { 5, 8, 11, 14, 17 }, " s");
		// Shown from the start, with its state label at child 0 and its price "5000" at child 1.
		c.m_PermanentDoubleCoinObject = Panel("Double Coins", p.transform, true);
		Label("Double Coins State", c.m_PermanentDoubleCoinObject.transform, "Double coins");
		Label("Double Coins Price", c.m_PermanentDoubleCoinObject.transform, "5000");
		return p;
	}

	static PowerUp Upgrade(Transform parent, string key, int[] levels, string unit)
	{
		// A row's children are, in order: Buy, then Info, then Progress. Inside Buy, Price comes
		// before Next, which makes Next child 1.
		Transform row = Panel(key, parent, true).transform;
		Transform buy = Panel(key + " Buy", row, true).transform;
		PowerUp u = new PowerUp { m_Name = key, m_Upgrade = levels, m_Price = UpgradePrices };
		u.m_UpgradeInfo = levels.Select(v => v + unit).ToArray();
		u.m_UpgradeText = Label(key + " Info", row);
		u.m_PriceText = Label(key + " Price", buy);
		Label(key + " Next", buy, "Next level");
		u.m_Progress = Panel(key + " Progress", row, true);
		// Pips are named by level value, for example Pip 5 to Pip 17 for the timed power-ups; five
		// levels give five pips.
		foreach (int v in levels) Panel("Pip " + v, u.m_Progress.transform);
		return u;
	}

	static GameObject Rewards(Transform parent)
	{
		GameObject p = Panel("Rewards", parent);
		RewardController r = p.AddComponent<RewardController>();
		r.m_CoinsCount = Label("Coins", p.transform);
		r.m_CowriesCount = Label("Cowries", p.transform);
		return p;
	}

	/// <summary>Children 2 and 3 are the two messages.</summary>
	static GameObject NeedCoin(Transform parent)
	{
		GameObject p = Panel("NeedCoin", parent);
		p.AddComponent<NoMoreGoodsController>();
		Panel("Background", p.transform, true);
		Panel("Close", p.transform, true);
		// Background and Close take children 0 and 1. Both messages start hidden.
		Label("Need Coins", p.transform, "Not enough coins").gameObject.SetActive(false);
		Label("Need Cowries", p.transform, "Not enough cowries").gameObject.SetActive(false);
		return p;
	}

	static void Level()
	{
		GameManager g = Make("GameManager").AddComponent<GameManager>();
		// Three lanes 8 units apart, with the centre lane at x 0.
		g.lanePositions = new float[] { -8, 0, 8 };
		g.numberOfUpperCoins = 5;
		g.platformCurveAmount = new Vector4(0, -0.002f, 0, 0);

		ObjectPoolingManager pools = Make("Pools").AddComponent<ObjectPoolingManager>();
		pools.coinPool = Pool("Coin Pool", pools.transform, Coin());
		// Rock is 10 high and 10 long with side walls; Slant Rock is 3 high and 6 long with none.
		pools.RockPool = new[] { Pool("Rock Pool", pools.transform, Obstacle("Rock", 10, 10, true)) };
		pools.SlantRockPool = new[] { Pool("Slant Rock Pool", pools.transform, Obstacle("Slant Rock", 3, 6, false)) };
		GameObject small = Host.Prefab(Make("Small Rock"));
		// Unlike Obstacle, the small rock's collider sits on its root. Centred at z 1 with a
		// length of 2, it spans z 0 to 2 from its origin.
		Box(small, "SmallBarigade", new Vector3(0, 1, 1), new Vector3(5, 2, 2));
		Make("Cleaner", small.transform).AddComponent<DestroyObstacle>();
		pools.SmallRockPool = new[] { Pool("Small Rock Pool", pools.transform, small) };

		GameObject player = Make("Player");
		PlayerScript ps = player.AddComponent<PlayerScript>();
		ps.controller = player.AddComponent<CharacterController>();
		player.AddComponent<Animator>();
		player.AddComponent<PlayerAnimationController>();
		player.AddComponent<PlayerPowerManager>();
		ps.coinSFX = player.AddComponent<ParticleSystem>();
		ps.magnetSFX = player.AddComponent<ParticleSystem>();
		ps.coinDoublerSFX = player.AddComponent<ParticleSystem>();
		ps.destorySFX = player.AddComponent<ParticleSystem>();
		ps.deathSFX = player.AddComponent<ParticleSystem>();
		// One hidden model child per Characters name, in order, and a hidden Magnet child under
		// each.
		ps.playerChars = Characters.Select(n => Make(n, player.transform, false)).ToArray();
		ps.magnetObject = ps.playerChars.Select(c => Make("Magnet", c.transform, false)).ToArray();
		ps.shieldSFX = Make("Shield", player.transform, true, typeof(Animator)).GetComponent<Animator>();
		GameObject body = Make("Body", player.transform);
		// A 2×3×2 box centred 1.5 up spans y 0 to 3 above the player's feet.
		Box(body, "Player", new Vector3(0, 1.5f, 0), new Vector3(2, 3, 2));
		body.AddComponent<PlayerCollisionDetector>();
		// With a width of 24 against a coin's 1.5, a coin is collected when centres are less than
		// (24 + 1.5) / 2 = 12.75 apart in x and z.
		Box(Make("Coin Collector", player.transform), "CoinCollector", new Vector3(0, 1.5f, 0), new Vector3(24, 6, 24));

		GameObject cam = Make("Main Camera", null, true, typeof(Camera));
		// Camera.main returns the active object with this tag and a Camera.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 12, -15);
		cam.AddComponent<CameraFollowScript>().target = player.transform;

		BlockManager blocks = Make("Blocks").AddComponent<BlockManager>();
		// Each string is one lane's slots, six per lane. The tutorial block holds only a barigade
		// at slot 2 of the centre lane.
		blocks.TutorialBlock = Block("Tutorial Block", "......", "..B...", "......");
		blocks.firstBlock = Block("First Block", "......", "......", "...T..");
		blocks.blockPrefabs = new[] { Block("Block A", "T..S..", "..T..B", ".T..S."), Block("Block B", ".B..T.", "T..B..", "..T..T"), Block("Block C", "S...T.", "..S...", "T..B..") };

		PlatformManager platforms = Make("Platforms").AddComponent<PlatformManager>();
		GameObject platform = Host.Prefab(Make("Platform"));
		// Renderer.materials copies this shared material the first time it is read.
		platform.AddComponent<Renderer>().sharedMaterials = new[] { new Material("Track") };
		platform.AddComponent<SetShaderOffsets>();
		// The spawn point and the destroy point both sit 112 units ahead of the platform's origin.
		Make("Spwan Point", platform.transform).transform.localPosition = new Vector3(0, 0, 112);
		GameObject end = Make("Destroy Point", platform.transform);
		end.transform.localPosition = new Vector3(0, 0, 112);
		end.AddComponent<DestroyPointOnPlatform>();
		platforms.platform = new[] { platform };

		PowerUpGenerator powers = Make("Power Ups").AddComponent<PowerUpGenerator>();
		// Each power-up is told apart only by the tag on its box.
		powers.powerUps = new[] { Power("Magnet", "MagnetPower"), Power("Shield", "Shield"), Power("Coin Doubler", "CoinDoubler"), Power("Chest", "CoinChest") };

		Gui();

		GameObject input = Make("Input");
		// Game's drag commands press the mouse and its swipe commands set touches; this object
		// carries the scripts that read both.
		input.AddComponent<SwipeControlMouse>();
		input.AddComponent<MiniGestureRecognizer>();
	}

	static ObjectPooling Pool(string name, Transform parent, GameObject prefab)
	{
		ObjectPooling p = Make(name, parent).AddComponent<ObjectPooling>();
		p.objectToPool = prefab;
		return p;
	}

	/// <summary>The coin's renderer child also returns it to its pool once the camera has passed it.</summary>
	static GameObject Coin()
	{
		GameObject coin = Host.Prefab(Make("Coin"));
		Box(coin, "Coin", new Vector3(0, 1, 0), new Vector3(1.5f, 1.5f, 1.5f));
		CoinScript c = coin.AddComponent<CoinScript>();
		c.coinRenderer = Make("Coin Mesh", coin.transform);
		c.coinRenderer.AddComponent<Renderer>();
		c.coinRenderer.AddComponent<DestroyObstacle>();
		return coin;
	}

	/// <summary>The "Train" collider sits on a child; a rock's side walls begin behind its front.</summary>
	static GameObject Obstacle(string name, float height, float length, bool sides)
	{
		GameObject root = Host.Prefab(Make(name));
		// For a rock 10 high and 10 long, the body spans z 0 to 10. The sides, centred at z 7 with
		// length 6, span z 4 to 10 and are 7 wide against the body's 5.
		Box(Make("Body", root.transform), "Train", new Vector3(0, height / 2, length / 2), new Vector3(5, height, length));
		if (sides) Box(Make("Sides", root.transform), "Side Collider", new Vector3(0, height / 2, length / 2 + 2), new Vector3(7, height, length - 4));
		Make("Cleaner", root.transform).AddComponent<DestroyObstacle>();
		return root;
	}

	/// <summary>Lane slots: T train, S slant train, B barigade, anything else empty.</summary>
	static GameObject Block(string name, string left, string center, string right)
	{
		GameObject block = Host.Prefab(Make(name));
		BlockScript b = block.AddComponent<BlockScript>();
		// Each character maps to a slot, so "..B..." gives None, None, Barigade, None, None, None.
		Func<string, ItemType[]> lane = s => s.Select(c => c == 'T' ? ItemType.Train : c == 'S' ? ItemType.SlantTrain : c == 'B' ? ItemType.Barigade : ItemType.None).ToArray();
		b.leftLaneItem = lane(left);
		b.centerLaneItem = lane(center);
		b.rightLaneItem = lane(right);
		block.AddComponent<GenerateCoinsInBlock>();
		return block;
	}

	static GameObject Power(string name, string tag)
	{
		GameObject power = Host.Prefab(Make(name));
		// A cube of 3 centred 1.5 up, resting on the object's origin.
		Box(power, tag, new Vector3(0, 1.5f, 0), new Vector3(3, 3, 3));
		Make("Cleaner", power.transform).AddComponent<DestroyPowerUp>();
		return power;
	}

	static void Gui()
	{
		GameObject gui = Make("GUI", null, true, typeof(RectTransform));
		GamePlayGUI g = gui.AddComponent<GamePlayGUI>();
		Transform t = gui.transform;
		// Every GUI panel uses Panel's default, so all of them start hidden.
		g.inGamePanel = Panel("In Game", t);
		g.scoreText = Label("Score", g.inGamePanel.transform);
		g.coinText = Label("Coins", g.inGamePanel.transform);
		g.cowriesText = Label("Cowries", g.inGamePanel.transform);
		g.m_ShieldBar = Bar("Shield Bar", g.inGamePanel.transform);
		g.m_MagnetdBar = Bar("Magnet Bar", g.inGamePanel.transform);
		g.m_DoubleCoinBar = Bar("Double Coin Bar", g.inGamePanel.transform);
		g.tutorialPanel = Panel("Tutorial", t);
		Label("Hint", g.tutorialPanel.transform, "Swipe left or right to change lanes, up to jump, down to roll");
		g.revivePanel = Panel("Revive", t);
		g.reviveText = Label("Revive Price", g.revivePanel.transform);
		g.cowriesReviveText = Label("Cowries", g.revivePanel.transform);
		g.gameOverPanel = Panel("Game Over", t);
		Transform chars = Panel("Characters", g.gameOverPanel.transform, true).transform;
		// One hidden child per Characters name, in the same order as the player's models.
		foreach (string c in Characters) Panel(c, chars);
		g.bestText = Label("Best", g.gameOverPanel.transform);
		g.currentText = Label("Score", g.gameOverPanel.transform);
		g.gameOverCoinText = Label("Coins", g.gameOverPanel.transform);
		g.gameOverCowriesText = Label("Cowries", g.gameOverPanel.transform);
		g.pausePanel = Panel("Pause", t);
		g.currentScoreInPause = Label("Score", g.pausePanel.transform);
		g.coinsInPause = Label("Coins", g.pausePanel.transform);
		// These are the same builders the menu uses, so a level holds its own copies of these
		// panels.
		g.settingsPanel = Settings(t);
		g.shopPanel = Shop(t);
		g.rewardPanel = Rewards(t);
		g.needCoinPanel = NeedCoin(t);
	}

	static PowerUpBarController Bar(string name, Transform parent)
	{
		PowerUpBarController b = Panel(name, parent).AddComponent<PowerUpBarController>();
		// Each bar gets its own Fill image as its only child.
		b.m_FillBar = Picture("Fill", b.transform);
		return b;
	}
}
