using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Settings controller.
/// Take cares of settings data, sound, music and operating window.
/// 
/// Inital releaes 1.0.0
/// Second release 1.2.2
/// 	- Add GameGuideSwitcher() : Switch Game tutorial on/off
/// </summary>
public class SettingsController: MonoBehaviour 
{
	/// <summary>
	/// Every toggle below reads and writes its PlayerPrefs key as an int, where 1 means on and
	/// anything else means off.
	/// </summary>
	public GameObject m_SoundButton = null;
	public GameObject m_MusicButton = null;
	public GameObject m_NotificationButton = null;
	public GameObject m_GameGuideButton = null;
	/// <summary>
	/// Index 0 is the "on" sprite and index 1 the "off" sprite, so the array needs at least two
	/// entries.
	/// </summary>
	public Sprite[] m_ButtonSprites;
	
	void Start ()
	{
	}

	/// <summary>
	/// The icons are set in Awake so they show the stored state before the panel is first drawn; a
	/// missing key reads as 0 and shows off.
	/// </summary>
	void Awake()
	{
		//Set button's icons  
		if( PlayerPrefs.GetInt( "IsSoundOn", 0 ) == 1 )
		{ m_SoundButton.GetComponent<Image>().sprite = m_ButtonSprites[0]; }
		else
		{ m_SoundButton.GetComponent<Image>().sprite = m_ButtonSprites[1]; }

		//Handle music 
		if( PlayerPrefs.GetInt( "IsMusicOn", 0 ) == 1 )
		{ m_MusicButton.GetComponent<Image>().sprite = m_ButtonSprites[0]; }
		else
		{ m_MusicButton.GetComponent<Image>().sprite = m_ButtonSprites[1]; }

		//Set notification 
		if( PlayerPrefs.GetInt( "IsNotificationOn", 0 ) == 1 )
		{ m_NotificationButton.GetComponent<Image>().sprite = m_ButtonSprites[0]; }
		else
		{ m_NotificationButton.GetComponent<Image>().sprite = m_ButtonSprites[1]; }

		//handle tutorial
		if( PlayerPrefs.GetInt( "GameGuideOn", 0 ) == 1 )
		{ m_GameGuideButton.GetComponent<Image>().sprite = m_ButtonSprites[0]; }
		else
		{ m_GameGuideButton.GetComponent<Image>().sprite = m_ButtonSprites[1]; }
	}
	/// <summary>
	/// Call when sound button clicked
	/// </summary>
	public void SoundSwitcher()
	{
		// The click sound plays before the flag flips, so switching sound off still plays this one
		// click.
		SoundFxManager.instance.PlayButtonClickSound();

		if( PlayerPrefs.GetInt( "IsSoundOn", 0 ) == 1 )
		{			
			PlayerPrefs.SetInt( "IsSoundOn", 0 );
			m_SoundButton.GetComponent<Image>().sprite = m_ButtonSprites[1];
			SoundFxManager.instance.m_IsSoundOn = false;
		}
		else
		{			
			PlayerPrefs.SetInt( "IsSoundOn", 1 );
			m_SoundButton.GetComponent<Image>().sprite = m_ButtonSprites[0];
			SoundFxManager.instance.m_IsSoundOn = true;
		}
	}
	/// <summary>
	/// Call when music button clicked
	/// </summary>
	public void MusicSwitcher()
	{
		SoundFxManager.instance.PlayButtonClickSound();

		// Turning music off stops both the menu and the in-game track, because this panel can be
		// opened from either scene.
		if( PlayerPrefs.GetInt( "IsMusicOn", 0 ) == 1 )
		{			
			PlayerPrefs.SetInt( "IsMusicOn", 0 );
			m_MusicButton.GetComponent<Image>().sprite = m_ButtonSprites[1];
			SoundFxManager.instance.StartInGameMusic( false );
			SoundFxManager.instance.StartMenuMusic(false);
		}
		else
		{			
			PlayerPrefs.SetInt( "IsMusicOn", 1 );
			m_MusicButton.GetComponent<Image>().sprite = m_ButtonSprites[0];
			
			// When music is turned on, only the track for the current scene starts, chosen by the
			// scene name "Main Menu".
			if( SceneManager.GetActiveScene().name == "Main Menu" ) 
			{
				SoundFxManager.instance.StartMenuMusic(true);
			}
			else
			{
				SoundFxManager.instance.StartInGameMusic( true );
			}
		}
	}
	/// <summary>
	/// Call when notification is clicked
	/// </summary>
	public void NotificationSwitcher()
	{
		SoundFxManager.instance.PlayButtonClickSound();

		if( PlayerPrefs.GetInt( "IsNotificationOn", 0 ) == 1 )
		{
			//Disable notification 
			PlayerPrefs.SetInt( "IsNotificationOn", 0 );
			m_NotificationButton.GetComponent<Image>().sprite = m_ButtonSprites[1];
		}
		else
		{
			//Enable notification 
			PlayerPrefs.SetInt( "IsNotificationOn", 1 );
			m_NotificationButton.GetComponent<Image>().sprite = m_ButtonSprites[0];
		}
	}
	/// <summary>
	/// Switch Game guide On/Off
	/// </summary>
	public void GameGuideSwitcher()
	{
		SoundFxManager.instance.PlayButtonClickSound();

		// Only the stored flag changes here; BlockManager and GamePlayGUI read it at their next
		// Awake, so the change takes effect in the next run.
		if( PlayerPrefs.GetInt( "GameGuideOn", 0 ) == 1 )
		{
			//Disable guide 
			PlayerPrefs.SetInt( "GameGuideOn", 0 );
			m_GameGuideButton.GetComponent<Image>().sprite = m_ButtonSprites[1];
		}
		else
		{
			//Enable guide 
			PlayerPrefs.SetInt( "GameGuideOn", 1 );
			m_GameGuideButton.GetComponent<Image>().sprite = m_ButtonSprites[0];
		}
	}
	/// <summary>
	/// Call when close button clicked.
	/// Close the settings 
	/// </summary>
	public void CloseSettings()
	{
		SoundFxManager.instance.PlayButtonClickSound();

		gameObject.SetActive( false );
	}

	void Update()
	{
		// The back button on Android arrives as Escape, so this closes the panel the same way the
		// close button does.
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{ CloseSettings(); }
	}
}
