using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

/// <summary>
/// Shop controller.
/// Update shop stuff like coins and cowries.
/// Update Tabs display and color sheme. 
/// Handle IAP in store 
/// 
/// Initial release 1.0.0
/// Second release  1.2.3
///		- Add In-App store
/// </summary>
public class ShopController: MonoBehaviour 
{
	public Text m_CoinsText;
	public Text m_CowriesText;
	public GameObject[] m_Tabs;
	public Color[] m_TabColors;
	public Text[] m_TabButtons;

	void Start ()
	{
		UpdateCoins();
		UpdateCowries();

		//Update Prices
		string[] consumablesGoodName;
		string[] consumablesGoodPrice;
		// Tab 0 receives the names and tab 1 the prices, so each tab needs at least as many
		// children as there are entries.
		IAPController.Instance.GetIAP( out consumablesGoodName, out consumablesGoodPrice );

		// If the IAP controller returns empty arrays, the labels set in the editor stay as they
		// are.
		if( consumablesGoodName.Length == 0 || consumablesGoodPrice.Length == 0 )
			return;

		for( int i = 0; i < consumablesGoodName.Length; i++ )
		{
			// Each card is expected to keep its label at child 4, child 0; a different card layout
			// throws here.
			m_Tabs[0].transform.GetChild( i ).GetChild(4).GetChild(0).GetComponent<Text>().text = consumablesGoodName[i];
		}
		for( int i = 0; i < consumablesGoodPrice.Length; i++ )
		{
			m_Tabs[1].transform.GetChild( i ).GetChild(4).GetChild(0).GetComponent<Text>().text = consumablesGoodPrice[i];
		}
	}
	/// <summary>
	/// Update coins old collected coins and current coins  
	/// </summary>
	public void UpdateCoins()
	{
		m_CoinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
	}
	/// <summary>
	/// Update current cowries 
	/// </summary>
	public void UpdateCowries()
	{
		m_CowriesText.text = PlayerPrefs.GetInt("Cowries", 0).ToString();
	}

	/// <summary>
	/// Change shop tabs 
	/// </summary>
	/// <param name="_ID"> tab ID </param>
	public void ChangeTab( int _ID )
	{
		SoundFxManager.instance.PlayButtonClickSound();

		// Only two tabs exist: any ID other than 0 shows tab 1 and hides tab 0.
		if( _ID == 0 )
		{
			m_TabButtons[0].color = m_TabColors[0];
			m_TabButtons[1].color = m_TabColors[1];
			m_Tabs[_ID].SetActive( true );
			m_Tabs[ _ID + 1].SetActive( false );
		}
		else
		{
			m_TabButtons[0].color = m_TabColors[1];
			m_TabButtons[1].color = m_TabColors[0];
			m_Tabs[ _ID - 1].SetActive( false );
			m_Tabs[_ID].SetActive( true );
		}
	}
	/// <summary>
	/// Call when close button clicked.
	/// Close shop and update gameObject if needed 
	/// </summary>
	public void CloseShop()
	{
		SoundFxManager.instance.PlayButtonClickSound();

		gameObject.SetActive( false );

		// The shop can be opened from the game-over screen, so after purchases its coin and cowrie
		// totals are refreshed from PlayerPrefs.
		GamePlayGUI mGamePlayGui = GameObject.FindObjectOfType<GamePlayGUI>();

		if( mGamePlayGui != null )
		{
			mGamePlayGui.gameOverCoinText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
			mGamePlayGui.gameOverCowriesText.text = PlayerPrefs.GetInt("Cowries", 0).ToString();
		}
	}
	/// <summary>
	/// Call when In-App store card item is clicked 
	/// </summary>
	/// <param name="_ID"> card ID </param>
	public void BuyIAP( int _ID )
	{
		// The category passed to the IAP controller is taken from whichever tab is visible, not
		// from the card itself.
		int index = 0;
		if( m_Tabs[1].activeSelf )
			index = 1;

		SoundFxManager.instance.PlayButtonClickSound();
		IAPController.Instance.BuyConsumable( index, _ID );
	}

	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{ CloseShop(); }
	}
}
