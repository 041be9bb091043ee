using UnityEngine;

/// <summary>
/// Game manager.
/// Manages all game playing stuff, such as game condition
/// speed up player and show revive popup 
/// 
/// Initial release 1.0.0
///	- basic game condition Start Playing GameOver
/// </summary>
public class GameManager : MonoBehaviour 
{
	//Game condition
	public static	GameState gameState;
	public static	GameManager instance;
	//lanes position
	public float[]	lanePositions;
	//Number of up coins [ 2: two up coin, 5: five up coin ]
	public int		numberOfUpperCoins;
	/// <summary>
	/// jumpHeight, gravity and the other speed values are public tunables and are not used inside
	/// this class.
	/// </summary>
	public float	jumpHeight = 40.0f;
	public float	gravity = 120.0f;
	public float	jetPackHeight = 30.0f;
	//Speed of player at start 
	public float	playerStartSpeed = 50.0f;
	public float	speedBoostDueToJetPack = 2.0f;
	public float	playerLeftRightSpeed = 30.0f;
	//Space between coins 
	public float	gapBetweenCoins = 6.0f;
	public Vector4	platformCurveAmount;
	/// <summary>
	/// Condition of the game 
	/// </summary>
	public enum GameState
	{
		None,Start, Playing, Pause , GameOver
	}

	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		gameState = GameState.Start;
		SoundFxManager.instance.StartInGameMusic(true);
	}
	/// <summary>
	/// Spped up player at 2 second intervals 
	/// </summary>
	void SpeedUp()
	{
		// The speed is checked before it is increased, so it stops at 61: after the check at 60
		// the increment still runs.
		if ( playerStartSpeed >= 60.0f ) 
		{	CancelInvoke("SpeedUp"); }

		playerStartSpeed++;
	}
	/// <summary>
	/// Call when game starts 
	/// </summary>
	internal void StartGame()
	{
		// This guard stops SpeedUp from being scheduled twice if StartGame is called again.
		if( gameState == GameState.Playing ) 
			return;

		gameState = GameState.Playing;

		//Play run animationon character 
		PlayerAnimationController.instance.PlayRunAnimation();
		//Repeating SpeedUp function 
		InvokeRepeating("SpeedUp", 0.0f, 2.0f );
		//Game play gui 
		GamePlayGUI.instance.OnGameStart();
	}
	/// <summary>
	/// Call when is game over 
	/// Curently if player hit trigger 
	/// </summary>
	internal void GameIsOver()
	{
		if( gameState == GameState.GameOver )
			return;

		// The revive popup appears 0.5 s later; since GameIsOver returns early once the state is
		// GameOver, both it and the sound run once per death.
		SoundFxManager.instance.VolumeDown( 0.4f );
		SoundFxManager.instance.PlayDeathSound();
		
		//Game is Over
		gameState = GameState.GameOver;

		//Call revive popup 
		GamePlayGUI.instance.Invoke("ShowRevivePopup", 0.5f);
	}
	/// <summary>
	/// Pauses the game.
	/// use this in GamePlayGUI when showPause returns true 
	/// </summary>
	/// <param name="isPaused">If set to <c>true</c> is paused.</param>
	public void PauseGame( bool isPaused )
	{
		// Pausing is ignored after game over, so losing focus at that point does not leave
		// timeScale at 0.
		if( gameState == GameState.GameOver ) return;

		//Pause or restart game from pause screen 
		if( isPaused )
		{
			gameState = GameState.Pause;
			//Stop game play 
			Time.timeScale = 0.0f;
		}
		else
		{
			gameState = GameState.Playing;
			//Nornal game play = 1 
			Time.timeScale = 1.0f;
		}
	}
	/// <summary>
	/// Revive the player.
	/// Call when the revive has been paid
	/// </summary>
	public void Revive()
	{
		SoundFxManager.instance.StartInGameMusic(true);
		gameState = GameState.Playing;
		//Play run animation
		PlayerAnimationController.instance.PlayRunAnimation();
	}
	/// <summary>
	/// Call when application is paused call pause menu   
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	void OnApplicationPause( bool pauseStatus )
	{
		// The pause menu is shown on resume (pauseStatus false) and hidden on suspend, because the
		// call passes !pauseStatus.
		if( gameState == GameState.GameOver ) return;
			
		GamePlayGUI.instance.ShowPause(!pauseStatus);
	}
}
