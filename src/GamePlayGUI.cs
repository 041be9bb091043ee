using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Game play GU.
/// Handle game play gui game over gui stuff, keep track of score and coins during game play 
/// Every popup window like , game over revive popup settings popup pause shop reward has 
/// its own function here 
/// 
/// Initial release 1.0.0
/// Second release 1.2.3
///		-in-App-shop 
/// </summary>
public class GamePlayGUI: MonoBehaviour
{
	public static GamePlayGUI instance;
	//Initial score (player pos) and coins
	internal int score = 0;
	internal int coinsCollected = 0;
	internal int cowries = 0;
	
	//Power Up BARS
	public PowerUpBarController	m_ShieldBar;
	public PowerUpBarController	m_MagnetdBar;
	public PowerUpBarController	m_DoubleCoinBar;

	//Main panels
	public GameObject settingsPanel = null;
	public GameObject tutorialPanel = null;
	public GameObject gameOverPanel = null;
	public GameObject inGamePanel 	= null;
	public GameObject revivePanel	= null;
	public GameObject shopPanel = null;
	public GameObject pausePanel = null;
	public GameObject rewardPanel = null;
	public GameObject needCoinPanel = null;
	
	//text elements in Ingame GUI
	public Text	scoreText;
	public Text coinText;
	
	//text elements in Game Over GUI
	public Text bestText;
	public Text currentText;
	public Text gameOverCoinText;
	public Text gameOverCowriesText;
	//Cowries text in game over menu 
	public Text cowriesReviveText;
	//Current score text in pause
	public Text currentScoreInPause;
	//Coins text in pause 
	public Text coinsInPause;
	public Text cowriesText;

	//revive text 
	public Text reviveText;

	private int m_OldCoins = 0;
	/// <summary>
	/// This multiplier is 1 normally and 2 with the permanent upgrade; it stacks with the power-up,
	/// so a coin can be worth 4.
	/// </summary>
	private int m_CoinsMultiplier = 1;

	void Awake ()
	{
		instance = this;
		//Should enable tutorial next game 
		if( PlayerPrefs.GetInt( "GameGuideOn", 1 ) == 1 )
		{ tutorialPanel.SetActive( true ); }
	}

	void Start ()
	{
		scoreText.text 		= "0";
		coinText.text 		= "0";
		cowriesText.text 	= "0";

		if ( PlayerPrefs.GetInt( "PermanentDoubleCoin", 0 ) == 1  )
			m_CoinsMultiplier = 2;

		// This running total is what the coin achievements are checked against, together with the
		// coins collected this run.
		m_OldCoins 		= PlayerPrefs.GetInt( "CollectedCoins", 0 );
	}
	/// <summary>
	/// Raises the coin collected event.
	/// increase coins collected by One  
	/// </summary>
	internal void OnCoinCollected()
	{	
		int lastCoins = coinsCollected;
		//if power up coindoubler is enable
		if( PlayerPowerManager.instance.isCoinDoublerEnabled ) 
		{ 
			coinsCollected += 2 * m_CoinsMultiplier;
		}
		else
		{
			coinsCollected += m_CoinsMultiplier;
		}
		//update gui in game 
		coinText.text = coinsCollected.ToString();

		ReportAchievmentCoins( lastCoins );
	}

	private void ReportAchievmentCoins( int lastCoins )
	{
		// A threshold is reported once, by the pickup that passes it, since one pickup can add up
		// to 4 coins or a whole chest.
		int oldCoins = m_OldCoins + coinsCollected;
		int lastTotal = m_OldCoins + lastCoins;

		//if 100 coins collected, report 100%	
		if ( oldCoins > 99 && lastTotal <= 99 )
		{
			Debug.Log( "achievement_collect_100_coins" );
			GameServicesController.instance.ReportAchievment( "ACHIEVEMENT_COLLECT_100_COINS_ID", 100.0f );
		}
		//if 500 coins collected, report 100%	
		else if ( oldCoins > 499 && lastTotal <= 499 )
		{
			Debug.Log( "achievement_collect_500_coins" );
			GameServicesController.instance.ReportAchievment( "ACHIEVEMENT_COLLECT_500_COINS_ID", 100.0f );
		}
		//if 1000 coins collected, report 100%	
		else if ( oldCoins > 999 && lastTotal <= 999 )
		{
			Debug.Log( "achievement_collect_1000_coins" );
			GameServicesController.instance.ReportAchievment( "ACHIEVEMENT_COLLECT_1000_COINS_ID", 100.0f );
		}
		//if 5000 coins collected, report 100%	
		else if ( oldCoins > 4999 && lastTotal <= 4999 )
		{
			Debug.Log( "achievement_collect_5000_coins" );
			GameServicesController.instance.ReportAchievment( "ACHIEVEMENT_COLLECT_5000_COINS_ID", 100.0f );
		}
		//if 10000 coins collected, report 100%	
		else if ( oldCoins > 9999 && lastTotal <= 9999 )
		{
			Debug.Log( "achievement_collect_10000_coins" );
			GameServicesController.instance.ReportAchievment( "ACHIEVEMENT_COLLECT_10000_COINS_ID", 100.0f );
		}
	}

	private void ReportAchievmentScore( int lastScore )
	{
		// A frame can advance more than one unit, so each distance is reported by the frame that
		// passes it.
		//if 100 meter, report 100%	
		if ( score > 99 && lastScore <= 99 )
		{
			Debug.Log( "achievement_run_100_meter" );
			GameServicesController.instance.ReportAchievment( "ACHIEVEMENT_RUN_100_METER_ID",	100.0f );
		}
		//if 1000 meter, report 100%	
		else if ( score > 999 && lastScore <= 999 )
		{
			Debug.Log( "achievement_run_1000_meter" );
			GameServicesController.instance.ReportAchievment( "ACHIEVEMENT_RUN_1000_METER_ID", 100.0f );
		}
		//if 5000 meter, report 100%	
		else if ( score > 4999 && lastScore <= 4999 )
		{
			Debug.Log( "achievement_run_5000_meter" );
			GameServicesController.instance.ReportAchievment( "ACHIEVEMENT_RUN_5000_METER_ID", 100.0f );
		}
		//if 10000 meter, report 100%									 
		else if ( score > 9999 && lastScore <= 9999 )
		{
			Debug.Log( "achievement_run_10000_meter" );
			GameServicesController.instance.ReportAchievment( "ACHIEVEMENT_RUN_10000_METER_ID", 100.0f );
		}
	}
	/// <summary>
	/// Raises the coin chest event.
	/// Collect five coin and 10 coins in game 
	/// </summary>
	internal void OnCoinChest()
	{
		int lastCoins = coinsCollected;
		// Chest coins ignore both doublers.
		coinsCollected += GameProps.m_CurrentChestPower;

		//Update coins in game 
		coinText.text = coinsCollected.ToString();

		ReportAchievmentCoins( lastCoins );
	}
	/// <summary>
	/// Raises the power up collected event.
	/// Collect cowries (in game currency) in game  
	/// </summary>
	internal void OnCowries()
	{
		cowries++;
		
		cowriesText.text = cowries.ToString();
	}

	void Update () 
	{
		// Score is the player's z minus a 2-unit start offset, truncated to an int and floored at
		// 0.
		int lastScore = score;
		score = (int)( PlayerScript.instance.transform.position.z - 2.0f );
		
		if ( score < 0 )
		{ score = 0; }
		
		scoreText.text = score.ToString();

		ReportAchievmentScore( lastScore );

		//Handle Back/ESC button 
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			//Call pause screen on back/esc 
			if( GameManager.gameState != GameManager.GameState.Pause && GameManager.gameState != GameManager.GameState.GameOver )
			{
				ShowPause( true );
			}
			//Close sub menue first and on second Esc go to main menue 
			else if( !settingsPanel.activeSelf && !needCoinPanel.activeSelf && !rewardPanel.activeSelf && !shopPanel.activeSelf )
			{	MainMenuButtonClicked(); }
		}
	}

	/// <summary>
	/// Call as game started form game manager class.
	/// </summary>
	internal void OnGameStart()
	{
		inGamePanel.gameObject.SetActive(true);
	}
	/// <summary>
	/// Return to main menu scene 
	/// </summary>
	public void MainMenuButtonClicked()
	{
		SoundFxManager.instance.PlayButtonClickSound();

		// timeScale is reset before loading the scene, otherwise a load from the pause menu would
		// start the next scene frozen.
		Time.timeScale = 1.0f;
		//Stop audio in game 
		SoundFxManager.instance.StartInGameMusic(false);
		SoundFxManager.instance.VolumeDown( 2.5f );

		SceneManager.LoadScene( "Main Menu" );
	}
	/// <summary>
	/// Restart current scene 
	/// </summary>
	public void RestartButtonClicked()
	{
		SoundFxManager.instance.VolumeDown( 2.5f );
		SoundFxManager.instance.PlayButtonClickSound();
		
		Time.timeScale = 1.0f;
		SceneManager.LoadScene( SceneManager.GetActiveScene().buildIndex );
	}

	/// <summary>
	/// Call when game is over 
	/// </summary>
	internal void ShowRevivePopup()
	{	
		//update cowries gui 
		UpdateCowriesInReviveMenu();

		// The revive price is RevCount * 2: 2 cowries, then 6, then 10, because RevCount goes 1,
		// 3, 5.
		int revCount = PlayerPrefs.GetInt( "RevCount", 1 );
		reviveText.text = " Revive with " + ( revCount * 2 ).ToString() + " \nCowries";
		
		revivePanel.SetActive( true );

		//inGamePanel gameobject is used to display all in game gui stuff 
		inGamePanel.gameObject.SetActive(false);
	}
	/// <summary>
	/// Updates gui cowries in revive menu.
	/// </summary>
	internal void UpdateCowriesInReviveMenu()
	{
		//Update Cowries
		int totalCowries =PlayerPrefs.GetInt( "Cowries", 0 );
		cowriesReviveText.text = totalCowries.ToString();	
	}
	/// <summary>
	/// Call when revive button clicked.
	/// Increase revive price in every revive 
	/// </summary>
	public void Revive()
	{
		SoundFxManager.instance.PlayButtonClickSound();

		//Get Cowries
		int totalCowries = PlayerPrefs.GetInt( "Cowries", 0 );
		cowriesReviveText.text = totalCowries.ToString();

		//revive count 
		int revCount = PlayerPrefs.GetInt( "RevCount", 1 );

		// If the player cannot pay, the need-coin popup opens with menu ID 3 and the revive panel
		// stays open.
		if(totalCowries >= ( revCount * 2 ) )
		{
			SoundFxManager.instance.VolumeDown( 2.5f );
			//Activate revive shield 
			PlayerPowerManager.instance.EnableReviveShield();
			
			inGamePanel.SetActive( true );
			revivePanel.SetActive( false );	
			//Revive player 
			GameManager.instance.Revive();
			//Set Cowries 
			PlayerPrefs.SetInt( "Cowries", totalCowries - ( revCount * 2 ) );
			//increase revive count 
			revCount += 2;
			//store it 
			PlayerPrefs.SetInt("RevCount", revCount);
		}
		else
		{	//Revive price is higher then available cowries throw need coin popup 
			ShowNeedCoin( true, 3 );
		}
	}
	/// <summary>
	/// Call when cancel revive button clicked  
	/// </summary>
	public void CancelRevive()
	{
		SoundFxManager.instance.PlayButtonClickSound();
		//Hide revive menu 
		revivePanel.SetActive( false );
		//throw game over menu 
		ShowGameOverPopup();
	}
	/// <summary>
	/// Throw game over popup 
	/// </summary>
	internal void ShowGameOverPopup()
	{
		//Reset all characters 
		gameOverPanel.transform.GetChild( 0 ).GetChild( 0 ).gameObject.SetActive( false );
		gameOverPanel.transform.GetChild( 0 ).GetChild( 1 ).gameObject.SetActive( false );
		gameOverPanel.transform.GetChild( 0 ).GetChild( 2 ).gameObject.SetActive( false );

		//Activate current choosen character 
		gameOverPanel.transform.GetChild( 0 ).GetChild( PlayerPrefs.GetInt( "ActiveChar", 0 )).gameObject.SetActive( true );
	
		//Update score and GameServices
		if( PlayerPrefs.GetInt( "Score", 0 ) < score )
		{
			// The leaderboard is updated only when the run beats the stored best score.
			PlayerPrefs.SetInt( "Score", score );
			GameServicesController.instance.SubmitScoreToLeaderBoard( score );
		}
		//Update coins 
		int totalCoins = PlayerPrefs.GetInt( "Coins", 0 );
		totalCoins += coinsCollected;
		//Update total coins collected for achievment management 
		PlayerPrefs.SetInt("CollectedCoins", m_OldCoins + coinsCollected );
		//Update current collected coins 
		PlayerPrefs.SetInt( "Coins", totalCoins );
		//Update Best Score in Game 
		bestText.text = PlayerPrefs.GetInt( "Score", 0 ).ToString();
		//Update current run in game 
		currentText.text = score.ToString();
		//Update coins in game 
		gameOverCoinText.text = totalCoins.ToString();
		//Update cowries in game 
		gameOverCowriesText.text = PlayerPrefs.GetInt( "Cowries", 0 ).ToString();
		//gameover panel gameobject activate 
		gameOverPanel.gameObject.SetActive(true);
		//reset revive counter 
		PlayerPrefs.SetInt("RevCount", 1 );

		// Call Showinterstitial rendomly 
		if( Random.Range ( 0, 11) % 2 == 0 )
		{ AdsManager.m_Instance.ShowInterstitial(); }
	}
	/// <summary>
	/// Throw Shop 
	///  
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void ShowShop( bool show )
	{
		SoundFxManager.instance.PlayButtonClickSound();
		shopPanel.SetActive( show );
	}
	/// <summary>
	/// Throw Reward Popup window 
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void ShowReward( bool show )
	{
		SoundFxManager.instance.PlayButtonClickSound();
		rewardPanel.SetActive( show );
	}
	/// <summary>
	/// Throw required coin window 
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void ShowNeedCoin(bool show, int _ID)
	{
		needCoinPanel.GetComponent<NoMoreGoodsController>().SetMenu( _ID );
		needCoinPanel.SetActive(show);
	}
	/// <summary>
	/// Display Pause popup window
	/// </summary>
	/// <param name="show">If set to <c>true</c> true will display pause window</param>
	public void ShowPause( bool show  )
	{	
		SoundFxManager.instance.PlayButtonClickSound();

		if( show ) 
		{
			coinsInPause.text = PlayerPrefs.GetInt( "Coins", 0 ).ToString();
			currentScoreInPause.text = score.ToString();
		}

		pausePanel.SetActive( show );
		inGamePanel.SetActive( !show );
		GameManager.instance.PauseGame( show );
	}
	/// <summary>
	/// Throw settings popup window 
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void ShowSettings(bool show)
	{
		SoundFxManager.instance.PlayButtonClickSound();
		settingsPanel.SetActive(show);	
	}
}
