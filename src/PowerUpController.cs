/*
 * Runs the power-up upgrade panel. Each PowerUp keeps per-level tables and its UI, and its level
 * is stored in PlayerPrefs. Init creates any missing level keys at 0, reloads the levels into
 * fields, publishes the current upgrade values to GameProps and refreshes each panel. Upgrades are
 * paid from the coin count shown on screen, then saved and shown again. ID 4 buys a one-time
 * permanent coin doubler.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PowerUp
{
	/// <summary>
	/// All arrays are indexed by level. m_Price[i] is the cost of reaching level i, and the maximum
	/// level is m_Price.Length - 1.
	/// </summary>
	public string[] m_UpgradeInfo;
	public int[] m_Upgrade;
	public int[] m_Price;
	public Text m_UpgradeText;
	public Text m_PriceText;
	public GameObject m_Progress;
	/// <summary>
	/// PlayerPrefs key for the level. It must match the fixed key that UpdatePowerUpLevels reads,
	/// such as "Chest" or "Magnet".
	/// </summary>
	public string m_Name;
}

public class PowerUpController : MonoBehaviour {

	public PowerUp m_Chest;
	public PowerUp m_Magnet;
	public PowerUp m_Shield;
	public PowerUp m_CoinDoubler;

	public Text m_CoinsCount;
	public Text m_CowriesCount;

	public GameObject m_PermanentDoubleCoinObject;

	public int m_CurrentChestLvl;
	public int m_CurrentMagnetLvl;
	public int m_CurrentShieldLvl;
	public int m_CurrentCoinDoublerLvl;
	public int m_PermanentlyCoinDoubler;

	// Use this for initialization
	void Start ()
	{
		UpdateCoins(PlayerPrefs.GetInt("Coins", 0));
		UpdateCowries(PlayerPrefs.GetInt("Cowries", 0));
	}
	
	public void Init()
	{
		UpdateCoins(PlayerPrefs.GetInt("Coins", 0));
		UpdateCowries(PlayerPrefs.GetInt("Cowries", 0));

		// Keys must exist before UpdatePowerUpLevels reads them.
		if(!PlayerPrefs.HasKey("Chest"))
			PlayerPrefs.SetInt("Chest", 0);

		if(!PlayerPrefs.HasKey("Magnet"))
			PlayerPrefs.SetInt("Magnet", 0);

		if(!PlayerPrefs.HasKey("Shield"))
			PlayerPrefs.SetInt("Shield", 0);

		if(!PlayerPrefs.HasKey("CoinDoubler"))
			PlayerPrefs.SetInt("CoinDoubler", 0);

		if(!PlayerPrefs.HasKey("PermanentDoubleCoin"))
			PlayerPrefs.SetInt("PermanentDoubleCoin", 0);

		UpdatePowerUpLevels();

		// Valid only after UpdatePowerUpLevels has loaded the flag from PlayerPrefs.
		if(m_PermanentlyCoinDoubler == 1)
		{
			UpdatePermanentDoubleCoin();
		}

		UpdateInfoForPowerUps(m_Chest, m_CurrentChestLvl);
		UpdateInfoForPowerUps(m_Magnet, m_CurrentMagnetLvl);
		UpdateInfoForPowerUps(m_Shield, m_CurrentShieldLvl);
		UpdateInfoForPowerUps(m_CoinDoubler, m_CurrentCoinDoublerLvl);

	}
	
	private void UpdateInfoForPowerUps(PowerUp _PUp, int currentLevel)
	{
		// Example: with 5 prices at level 2, the label shows m_Price[3]. At level 4 it shows
		// "Fully Upgraded", split across a sibling label and the price label.
		if(currentLevel < _PUp.m_Price.Length - 1)
		{
			_PUp.m_PriceText.text = _PUp.m_Price[currentLevel + 1].ToString() + " balls";
		}
		else
		{
			_PUp.m_PriceText.transform.parent.GetChild(1).GetComponent<Text>().text = "Fully";
			_PUp.m_PriceText.text = "Upgraded";
		}
		_PUp.m_UpgradeText.text = _PUp.m_UpgradeInfo[currentLevel];
		// Turns on progress children 0 through currentLevel; it never turns any off.
		for(int i=0; i<=currentLevel; i++)
		{
			_PUp.m_Progress.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	public void UpdateCoins(int coins)
	{
		m_CoinsCount.text = coins.ToString();
	}
	
	public void UpdateCowries(int cowries)
	{
		m_CowriesCount.text = cowries.ToString();
	}

	public void UpgradeButtonClicked(int _ID)
	{		
		if(_ID == 0)
		{
			// Chest Upgrade
			UpgradePowerUp(m_Chest, m_CurrentChestLvl);
		}
		else if(_ID == 1)
		{
			// Magnet Upgrade
			UpgradePowerUp(m_Magnet, m_CurrentMagnetLvl);
		}
		else if(_ID == 2)
		{
			// Shield Upgrade
			UpgradePowerUp(m_Shield, m_CurrentShieldLvl);
		}
		else if(_ID == 3)
		{
			// CoinDoubler Upgrade
			UpgradePowerUp(m_CoinDoubler, m_CurrentCoinDoublerLvl);
		}
		else if(_ID == 4 && m_PermanentlyCoinDoubler == 0)
		{
			SoundFxManager.instance.PlayButtonClickSound();
			// Coins are parsed from the displayed label, so that label must be current.
			int _CoinsCount = int.Parse (m_CoinsCount.text);
			// The permanent doubler has a fixed cost of 5000 and can be bought once, since ID 4 is
			// ignored once m_PermanentlyCoinDoubler is set.
			if(_CoinsCount >= 5000)
			{
				_CoinsCount = _CoinsCount - 5000;
				PlayerPrefs.SetInt("Coins", _CoinsCount);
				PlayerPrefs.SetInt("PermanentDoubleCoin", 1);
				m_PermanentlyCoinDoubler = 1;
				UpdatePermanentDoubleCoin();
				UpdateCoins(_CoinsCount);
			}
			else
			{
				FindObjectOfType<MainMenuController>().ShowNeedCoin(2);
			}
		}
	}

	/// <summary>
	/// currentLevel is a copy, so the stored field is refreshed by UpdatePowerUpLevels after the
	/// new level is saved.
	/// </summary>
	void UpgradePowerUp(PowerUp _PUp, int currentLevel)
	{
		int _CoinsCount = int.Parse(m_CoinsCount.text);
		// At the maximum level the click does nothing, not even the sound.
		if(currentLevel < _PUp.m_Price.Length - 1)
		{
			SoundFxManager.instance.PlayButtonClickSound();
			if(_PUp.m_Price[currentLevel + 1] <= _CoinsCount)
			{
				// Example: level 1, m_Price[2] = 300 and 500 coins leave 200 coins and save level
				// 2.
				_CoinsCount = _CoinsCount - _PUp.m_Price[currentLevel + 1];
				currentLevel++;
				PlayerPrefs.SetInt(_PUp.m_Name, currentLevel);
				PlayerPrefs.SetInt("Coins", _CoinsCount);
				UpdateInfoForPowerUps(_PUp, currentLevel);
				UpdatePowerUpLevels();
				UpdateCoins(_CoinsCount);
			}
			else
			{
				FindObjectOfType<MainMenuController>().ShowNeedCoin(2);
			}
		}
	}

	void UpdatePermanentDoubleCoin()
	{
		m_PermanentDoubleCoinObject.transform.GetChild(0).GetComponent<Text>().text = "Already";
		m_PermanentDoubleCoinObject.transform.GetChild(1).GetComponent<Text>().text = "Bought";
	}
	
	private void UpdatePowerUpLevels()
	{
		m_CurrentChestLvl = PlayerPrefs.GetInt("Chest");
		m_CurrentMagnetLvl = PlayerPrefs.GetInt("Magnet");
		m_CurrentShieldLvl = PlayerPrefs.GetInt("Shield");
		m_CurrentCoinDoublerLvl = PlayerPrefs.GetInt("CoinDoubler");
		m_PermanentlyCoinDoubler = PlayerPrefs.GetInt("PermanentDoubleCoin");

		// Publishes each power-up's strength at its current level as static values in GameProps.
		GameProps.m_CurrentChestPower = m_Chest.m_Upgrade[m_CurrentChestLvl];
		GameProps.m_CurrentMagnetPower = m_Magnet.m_Upgrade[m_CurrentMagnetLvl];
		GameProps.m_CurrentShieldPower = m_Shield.m_Upgrade[m_CurrentShieldLvl];
		GameProps.m_CurrentCoinDoublerPower = m_CoinDoubler.m_Upgrade[m_CurrentCoinDoublerLvl];
	}

	public void ClosePowerUps()
	{
		SoundFxManager.instance.PlayButtonClickSound();
		gameObject.SetActive(false);
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// FindObjectOfType returns only active objects, so while the need-coin popup is open,
			// Escape closes that popup and leaves this panel open.
			NoMoreGoodsController _NMGC = FindObjectOfType<NoMoreGoodsController>();
			if(!_NMGC)
			{
				ClosePowerUps();				
			}		
		}
	}	

}
