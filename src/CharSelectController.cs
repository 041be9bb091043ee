using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin label of the character select panel.
/// </summary>
public class CharSelectController : MonoBehaviour 
{
	public Text m_CoinsText;

	void Start()
	{
		UpdateCoins( PlayerPrefs.GetInt( "Coins", 0 ) );
	}

	public void UpdateCoins( int _Coins )
	{
		m_CoinsText.text = _Coins.ToString();
	}
}
