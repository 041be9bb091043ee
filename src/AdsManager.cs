using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Ads manager.
/// Shows a rewarded video for free coins, or a plain interstitial ad.
/// m_ZoneID is the reward zone chosen in the reward menu; a finished video pays m_ZoneCoins[m_ZoneID].
/// </summary>
public class AdsManager : MonoBehaviour 
{
	public static AdsManager m_Instance;
	public string m_GameID;
	public int[] m_ZoneCoins;
	internal int m_ZoneID;

	void Awake()
	{
		m_Instance = this;
		Advertisement.Initialize( m_GameID );
	}

	public void ShowAd()
	{
		if( !Advertisement.IsReady( "rewardedVideo" ) )
			return;

		ShowOptions _Options = new ShowOptions();
		_Options.resultCallback = OnRewardedVideo;
		Advertisement.Show( "rewardedVideo", _Options );
	}

	void OnRewardedVideo( ShowResult _Result )
	{
		if( _Result != ShowResult.Finished )
			return;

		int _Coins = PlayerPrefs.GetInt( "Coins", 0 ) + m_ZoneCoins[m_ZoneID];
		PlayerPrefs.SetInt( "Coins", _Coins );

		RewardController _RC = FindObjectOfType<RewardController>();
		if( _RC )
		{
			_RC.UpdateCoins( _Coins );
		}
	}

	public void ShowInterstitial()
	{
		if( Advertisement.IsReady( "video" ) )
			Advertisement.Show( "video" );
	}
}
