/*
 * Runs the main menu screens and their item carousels. On Awake it marks the first character and
 * first level as owned in PlayerPrefs, spawns any service objects that are not already in the
 * scene from their prefabs, and starts IAP, menu music and the power-up panel. Navigation is a
 * small state machine on m_CurrentTab: HideMainScreen leads to character select, SelectClicked
 * moves on to level select or loads a level scene, and BackButtonClicked steps back one tab.
 * ChangeObject moves the carousel from arrow keys, buttons or horizontal swipes, and BuyItem
 * unlocks the centred item by writing its name as a PlayerPrefs key and charging "Coins".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class MainMenuController : MonoBehaviour
{
	
	public GameObject m_AdsManager;
	public GameObject m_PushManager;
	public GameObject m_SoundManager;
	public GameObject m_LevelSelect;
	public GameObject m_CharacterSelect;
	public GameObject m_MainPanel;
	public GameObject m_GameGuide1;
	public GameObject m_GameGuide2;
	public GameObject m_ButtonsGameGuide1;
	public GameObject m_ButtonsGameGuide2;
	public GameObject m_Buttons;
	public GameObject m_Settings;
	public GameObject m_Shop;
	public GameObject m_PowerUps;
	public GameObject m_RewardMenu;
	public GameObject m_NeedCoin;
	public GameObject m_GAV4;
	public GameObject m_GPS;
	public GameObject m_FBC;

	/// <summary>
	/// Parallel to m_Characters: the price of character i is at index i, and ChangeObject shows it
	/// on the buy button.
	/// </summary>
	public int[] m_CharacterPrices;
	/// <summary>
	/// Parallel to m_Levels, used the same way as m_CharacterPrices.
	/// </summary>
	public int[] m_LevelPrices;

	public GameObject m_BuyButton;
	public GameObject[] m_Characters;
	public GameObject[] m_Levels;

	public Color m_SelectedColor;
	public Color m_DefaultColor;

	/// <summary>
	/// Value 3 is also used, for the second guide page set by OpenGameGuide.
	/// </summary>
	public int m_CurrentTab;// 0->Character 1->Level 2->GameGuide
	/// <summary>
	/// Index of the centred item in whichever array the current tab selects.
	/// </summary>
	public int m_CurrentItem;

	/// <summary>
	/// Scale for items beside the centre; the centred item uses m_DefaultSize.
	/// </summary>
	Vector3 m_ScaledSize = new Vector3(0.7f, 0.7f, 0.7f);
	Vector3 m_DefaultSize = new Vector3(1.0f, 1.0f, 1.0f);

	Vector2 fingerStartPos = Vector2.zero;
	
	bool isSwipe = false;
	float fingerStartTime = 0f;
	
	/// <summary>
	/// Minimum swipe length in screen pixels.
	/// </summary>
	float minSwipeDist  = 50.0f;
	/// <summary>
	/// A touch counts as a swipe only if it ends within this many seconds.
	/// </summary>
	float maxSwipeTime = 0.5f;
	
	void Awake()
	{
		// A PlayerPrefs value of 1 under an item's name means it is owned, so the first character
		// and first level are always unlocked and SetDefault can leave the buy button hidden for
		// them.
		if(!PlayerPrefs.HasKey(m_Characters[0].name))
		{
			PlayerPrefs.SetInt(m_Characters[0].name, 1);
		}

		if(!PlayerPrefs.HasKey(m_Levels[0].name))
		{
			PlayerPrefs.SetInt(m_Levels[0].name, 1);
		}

		SoundFxManager _SFM = FindObjectOfType<SoundFxManager>();
		if(_SFM == null)
		{
			// Instantiated before SoundFxManager.instance is used two lines below, so the menu
			// music call finds a manager.
			Instantiate(m_SoundManager);
		}

		IAPController.Instance.Init();
		SoundFxManager.instance.StartMenuMusic(true);
		m_PowerUps.GetComponent<PowerUpController>().Init();

		AdsManager _AM = FindObjectOfType<AdsManager>();
		if(_AM == null)
		{
			Instantiate(m_AdsManager);		
		}

		// Reset to 1 on every load of this menu.
		PlayerPrefs.SetInt("RevCount", 1);

		GoogleAnalyticsV4 _GAV4 = FindObjectOfType<GoogleAnalyticsV4>();
		if(_GAV4 == null)
		{
			Instantiate(m_GAV4);
		}

		GameServicesController _GPS = FindObjectOfType<GameServicesController>();
		if(_GPS == null)
		{
			Instantiate(m_GPS);
		}

		FBController _FBC = FindObjectOfType<FBController>();
		if(_FBC == null)
		{
			Instantiate(m_FBC);
		}

		PushController _PC = FindObjectOfType<PushController>();
		if(_PC == null)
		{
			Instantiate(m_PushManager);
		}
	}

	public void HideMainScreen()
	{
		SoundFxManager.instance.PlayButtonClickSound();
		// While the 0.9 s Hide animation is pending, further taps are ignored so the transition is
		// not queued twice.
		if(!IsInvoking("OpenCharacterSelect"))
		{
			m_MainPanel.GetComponent<Animator>().Play("Hide");
			Invoke("OpenCharacterSelect", 0.9f);
		}
	}
	void OpenCharacterSelect()
	{
		m_MainPanel.SetActive(false);
		m_CharacterSelect.SetActive(true);
		m_Buttons.SetActive(true);
	}

	void OpenLevelSelect()
	{
		// SelectChar sets m_CurrentTab to 1 before calling this, so SetDefault resets the level
		// carousel rather than the character one.
		SetDefault();
		m_CharacterSelect.SetActive(false);
		m_LevelSelect.SetActive(true);
	}

	void OpenGameGuide(int _ID)
	{
		// Any positive _ID goes to the second guide page (tab 3); zero or negative goes to the
		// first page (tab 2).
		if(_ID > 0)
		{
			m_CurrentTab = 3;
			m_GameGuide1.SetActive(false);
			m_ButtonsGameGuide1.SetActive(false);
			m_GameGuide2.SetActive(true);
			m_ButtonsGameGuide2.SetActive(true);
		}
		else
		{		
			m_CurrentTab = 2;
			m_LevelSelect.SetActive(false);
			m_Buttons.SetActive(false);
			m_GameGuide1.SetActive(true);
			m_ButtonsGameGuide1.SetActive(true);
		}
	}

	void OpenLevel(int _ID)
	{
		StartCoroutine("StartGame", _ID);
	}
	IEnumerator StartGame(int _ID)
	{
		// PlayButtonClickSound's return value is used as the wait in seconds, so the click
		// finishes before the music stops and the scene changes.
		yield return new WaitForSeconds(SoundFxManager.instance.PlayButtonClickSound());
		SoundFxManager.instance.StartMenuMusic(false);		
		// Loads by build index.
		SceneManager.LoadScene(_ID);
	}

	void SelectChar(int _ID)
	{
		SoundFxManager.instance.PlayButtonClickSound();
		m_CurrentTab = 1;
		PlayerPrefs.SetInt("ActiveChar", _ID);
		OpenLevelSelect();
	}

	public void SelectClicked()
	{
		SoundFxManager.instance.PlayButtonClickSound();
		// Tabs 2 and 3 have no select action.
		switch(m_CurrentTab)
		{
		case 0:
			SelectChar(m_CurrentItem);
			break;
		case 1:
			// Level item i loads scene index i + 1; for example, item 2 loads scene 3.
			OpenLevel(m_CurrentItem + 1);
			break;
		}
	}

	void SetDefault()
	{	
		// Characters unless the tab is 1; this choice is repeated in BuyItem and ChangeObject.
		GameObject[] _Items = m_Characters;

		m_BuyButton.SetActive(false);

		if(m_CurrentTab == 1)
		{
			_Items = m_Levels;
		}

		m_CurrentItem = 0;
		for(int i = 0; i < _Items.Length; i++)
		{
			// Every item is parked at x = 493 (the right-hand slot), dimmed, shrunk and hidden
			// before item 0 is centred.
			_Items[i].GetComponent<RectTransform>().localPosition = new Vector3(493, _Items[i].GetComponent<RectTransform>().localPosition.y, _Items[i].GetComponent<RectTransform>().localPosition.z);
			_Items[i].GetComponent<Image>().color = m_DefaultColor;
			_Items[i].GetComponent<RectTransform>().localScale = m_ScaledSize;
			_Items[i].SetActive(false);
		}
		
		_Items[0].GetComponent<RectTransform>().localPosition = new Vector3(0, _Items[0].GetComponent<RectTransform>().localPosition.y, _Items[0].GetComponent<RectTransform>().localPosition.z);
		_Items[0].GetComponent<Image>().color = m_SelectedColor;
		_Items[0].GetComponent<RectTransform>().localScale = m_DefaultSize;
		// The carousel's name label is the first child of the items' parent.
		_Items[0].transform.parent.GetChild(0).GetComponent<Text>().text = _Items[0].name;
		
		_Items[0].SetActive(true);
		// Only the centred item and its right neighbour start visible, so each array needs at
		// least two items.
		_Items[1].SetActive(true);
	}

	public void BuyItem(Text _Price)
	{
		SoundFxManager.instance.PlayButtonClickSound();
		// The price is read back from the button text that ChangeObject wrote, so that label must
		// hold a plain integer.
		int _PriceVal = int.Parse(_Price.text);
		int _CoinsLeft = PlayerPrefs.GetInt("Coins", 0);

		if(_PriceVal <= _CoinsLeft)
		{
			GameObject[] _Items = m_Characters;
			
			if(m_CurrentTab == 1)
			{			
				_Items = m_Levels;
			}

			// The item is chosen from the current tab and m_CurrentItem, so the carousel must not
			// have moved since the price was shown.
			PlayerPrefs.SetInt(_Items[m_CurrentItem].name, 1);
			_CoinsLeft = _CoinsLeft - _PriceVal;
			PlayerPrefs.SetInt("Coins", _CoinsLeft);
			m_BuyButton.SetActive(false);
			// Both select screens are updated if present, so any coin label on screen shows the
			// new balance.
			CharSelectController _CSC = FindObjectOfType<CharSelectController>();
			if(_CSC)
			{
				_CSC.UpdateCoins(_CoinsLeft);
			}

			LevelSelectController _LSC = FindObjectOfType<LevelSelectController>();
			if(_LSC)
			{
				_LSC.UpdateCoins(_CoinsLeft);
			}
		}
		else
		{
			// Child 2 of the need-coin panel is the message shown here.
			FindObjectOfType<MainMenuController>().ShowNeedCoin(2);
		}

	}

	/// <summary>
	/// _Next is 1 to move right, -1 to move left; any other value only plays the click sound.
	/// </summary>
	public void ChangeObject(int _Next)
	{
		SoundFxManager.instance.PlayButtonClickSound();
		GameObject[] _Items = m_Characters;
		int[] _Prices = m_CharacterPrices;

		if(m_CurrentTab == 1)
		{
			_Items = m_Levels;
			_Prices = m_LevelPrices;
		}

		if(_Next == 1)
		{
			if(m_CurrentItem == _Items.Length - 1)
			{
				return;
			}

			m_CurrentItem++;

			// The buy button appears only for items whose ownership key is missing or 0.
			m_BuyButton.SetActive(PlayerPrefs.GetInt(_Items[m_CurrentItem].name, 0) == 0);			
			m_BuyButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = _Prices[m_CurrentItem].ToString();

			// Before the last item, the next item is made visible; at the last item, the one two
			// back is hidden instead. For example, with 3 items, moving from 1 to 2 hides item 0.
			if(m_CurrentItem <= _Items.Length - 2)
			{
				_Items[m_CurrentItem + 1].SetActive(true);
			}
			else if(m_CurrentItem >= 2)
			{
				_Items[m_CurrentItem - 2].SetActive(false);
			}

		
			// The item just left slides to the left slot (x = -470) and is dimmed and shrunk,
			// while the new item is centred at full size.
			_Items[m_CurrentItem - 1].GetComponent<RectTransform>().localPosition = new Vector3(-470, _Items[m_CurrentItem - 1].GetComponent<RectTransform>().localPosition.y, _Items[m_CurrentItem - 1].GetComponent<RectTransform>().localPosition.z);
			_Items[m_CurrentItem - 1].GetComponent<Image>().color = m_DefaultColor;
			_Items[m_CurrentItem - 1].GetComponent<RectTransform>().localScale = m_ScaledSize;
			
			_Items[m_CurrentItem].GetComponent<RectTransform>().localPosition = new Vector3(0, _Items[m_CurrentItem].GetComponent<RectTransform>().localPosition.y, _Items[m_CurrentItem].GetComponent<RectTransform>().localPosition.z);
			_Items[m_CurrentItem].GetComponent<Image>().color = m_SelectedColor;
			_Items[m_CurrentItem].GetComponent<RectTransform>().localScale = m_DefaultSize;
			_Items[m_CurrentItem - 1].transform.parent.GetChild(0).GetComponent<Text>().text = _Items[m_CurrentItem].name;


		}
		else if(_Next == -1)
		{
			if(m_CurrentItem <= 0)
			{
				return;
			}
			
			m_CurrentItem--;
			
			m_BuyButton.SetActive(PlayerPrefs.GetInt(_Items[m_CurrentItem].name, 0) == 0);			
			m_BuyButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = _Prices[m_CurrentItem].ToString();
			
			// Mirrors the forward step. For example, with 5 items, moving from 3 to 2 hides item
			// 4; near the end, the item one back is shown instead.
			if(m_CurrentItem < _Items.Length - 2)
			{
				_Items[m_CurrentItem + 2].SetActive(false);
			}
			else if(m_CurrentItem >= 1)
			{
				_Items[m_CurrentItem - 1].SetActive(true);
			}
			
			// The item just left returns to the right slot at x = 493.
			_Items[m_CurrentItem + 1].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(493, _Items[m_CurrentItem + 1].GetComponent<RectTransform>().localPosition.y, _Items[m_CurrentItem + 1].GetComponent<RectTransform>().localPosition.z);
			_Items[m_CurrentItem + 1].GetComponent<Image>().color = m_DefaultColor;
			_Items[m_CurrentItem + 1].GetComponent<RectTransform>().localScale = m_ScaledSize;
			
			_Items[m_CurrentItem].GetComponent<RectTransform>().localPosition = new Vector3(0, _Items[m_CurrentItem].GetComponent<RectTransform>().localPosition.y, _Items[m_CurrentItem].GetComponent<RectTransform>().localPosition.z);
			_Items[m_CurrentItem].GetComponent<Image>().color = m_SelectedColor;
			_Items[m_CurrentItem].GetComponent<RectTransform>().localScale = m_DefaultSize;
			_Items[m_CurrentItem + 1].transform.parent.GetChild(0).GetComponent<Text>().text = _Items[m_CurrentItem].name;
		}
	}

	void Update()
	{

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape quits only from the bare main panel; with any overlay open, or on a select
			// screen, it acts as Back.
			if(m_MainPanel.activeSelf && !m_RewardMenu.activeSelf && !m_Settings.activeSelf && !m_Shop.activeSelf && !m_PowerUps.activeSelf && !m_NeedCoin.activeSelf)
			{
				Application.Quit();
			}
			else
			{
				BackButtonClicked();
			}
		}

		// Keyboard and swipe carousel input is ignored while the main panel is showing.
		if(m_MainPanel.activeSelf)
		{
			return;
		}

		// Number keys 1 to 4 play the shield, coin doubler, magnet and chest sounds.
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			SoundFxManager.instance.PlayShieldSound();
		}

		if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			SoundFxManager.instance.PlayCoinDoublerSound();
		}

		if(Input.GetKeyDown(KeyCode.Alpha3))
		{
			SoundFxManager.instance.PlayMagnetSound();
		}

		if(Input.GetKeyDown(KeyCode.Alpha4))
		{
			SoundFxManager.instance.PlayChestSound();
		}

		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			ChangeObject(-1);
		}
		else if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			ChangeObject(1);
		}
		
		if(Input.touchCount > 0)
		{
			foreach(Touch touch in Input.touches)
			{
				switch (touch.phase) 
				{
				case TouchPhase.Began :					
					/* this is a new touch */
					isSwipe = true;
					fingerStartTime = Time.time;
					fingerStartPos = touch.position;
					break;				
				case TouchPhase.Canceled :					
					/* The touch is being canceled */
					isSwipe = false;
					break;					
				case TouchPhase.Ended :
					
					float gestureTime = Time.time - fingerStartTime;
					float gestureDist = (touch.position - fingerStartPos).magnitude;
					
					// Example: a touch from (100,300) to (20,310) within 0.2 s moves about 80.6
					// px, more than 50, and mostly along x. Its x sign is -1, so it calls
					// ChangeObject(1).
					if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
					{
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;
						
						if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) 
						{
							swipeType = Vector2.right * Mathf.Sign(direction.x);
						}
						else
						{
							swipeType = Vector2.up * Mathf.Sign(direction.y);
						}
						
						// Vertical swipes give x = 0 and are ignored. A rightward swipe goes to
						// the previous item, so the row follows the finger.
						if (swipeType.x != 0.0f)
						{
							if (swipeType.x > 0.0f)
							{
								ChangeObject(-1);
							}
							else
							{
								ChangeObject(1);
							}
						}						

						
					}
					break;					
				}
			}
		}

	}

	public void RateUsClicked()
	{
		// The delay is the click sound's length, returned by PlayButtonClickSound, so the sound
		// plays before the store page opens; the leaderboard and achievements buttons work the
		// same way.
		Invoke("RateUs", SoundFxManager.instance.PlayButtonClickSound());
	}
	
	public void SettingsClicked(bool isEnabled)
	{
		SoundFxManager.instance.PlayButtonClickSound();
		m_Settings.SetActive(isEnabled);
	}
	
	void RateUs()
	{
		string _URL = "https://play.google.com/store/apps/details?id=com.Lanroza.abokirun";
		Application.OpenURL(_URL);
	}

	public void ShowReward()
	{
		m_RewardMenu.SetActive(true);
		SoundFxManager.instance.PlayButtonClickSound();
	}

	public void OpenShop()
	{
		SoundFxManager.instance.PlayButtonClickSound();
		m_Shop.SetActive(true);
	}

	public void OpenPowerUps()
	{
		SoundFxManager.instance.PlayButtonClickSound();
		m_PowerUps.GetComponent<PowerUpController>().Init();
		m_PowerUps.SetActive(true);
	}

	public void LeaderboardClicked()
	{
		Invoke("OpenLeaderBoard", SoundFxManager.instance.PlayButtonClickSound());
	}
	
	void OpenLeaderBoard()
	{
		GameServicesController.instance.ShowLeaderBoard();
	}

	public void AchievementsClicked()
	{
		Invoke("OpenAchievements", SoundFxManager.instance.PlayButtonClickSound());
	}
	
	void OpenAchievements()
	{
		GameServicesController.instance.ShowAchievementsUI();
	}

	public void ShowNeedCoin(int _ID)
	{
		// _ID picks which child of the panel is shown.
		m_NeedCoin.GetComponent<NoMoreGoodsController>().SetMenu(_ID);
		m_NeedCoin.SetActive(true);
	}

	public void BackButtonClicked()
	{
		SoundFxManager.instance.PlayButtonClickSound();
		switch(m_CurrentTab)
		{
		case 0:
			m_MainPanel.SetActive(true);
			m_CharacterSelect.SetActive(false);
			m_Buttons.SetActive(false);
			// Resets the main panel's Animator to Idle, since HideMainScreen left it in the Hide
			// animation.
			m_MainPanel.GetComponent<Animator>().Play("Idle");
			break;
		case 1:
			m_CurrentTab = 0;
			m_CharacterSelect.SetActive(true);
			m_LevelSelect.SetActive(false);
			break;
		case 2:
			m_CurrentTab = 1;
			m_GameGuide1.SetActive(false);
			m_ButtonsGameGuide1.SetActive(false);
			m_LevelSelect.SetActive(true);
			m_Buttons.SetActive(true);
			break;
		case 3:
			m_CurrentTab = 2;
			m_GameGuide2.SetActive(false);
			m_ButtonsGameGuide2.SetActive(false);
			m_GameGuide1.SetActive(true);
			m_ButtonsGameGuide1.SetActive(true);
			break;
		}
		// Runs after the tab has changed, so it resets the carousel of the screen being returned
		// to: levels when the tab is now 1, characters otherwise.
		SetDefault();
	}
}
