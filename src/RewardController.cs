/*
 * Reward popup: shows saved coin and cowrie counts and offers rewarded ads and sharing or inviting
 * through FBController. Each action waits for the click sound and closes on Escape.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardController : MonoBehaviour {

	public Text m_CoinsCount;
	public Text m_CowriesCount;

	void Start()
	{
		UpdateCoins(PlayerPrefs.GetInt("Coins", 0));
		UpdateCowries(PlayerPrefs.GetInt("Cowries", 0));
	}
	
	public void UpdateCoins(int coins)
	{
		m_CoinsCount.text = coins.ToString();
	}
	
	public void UpdateCowries(int cowries)
	{
		m_CowriesCount.text = cowries.ToString();
	}
	
	public void CloseReward()
	{
		SoundFxManager.instance.PlayButtonClickSound();
		gameObject.SetActive(false);
	}
	
	public void FreeCoins(int _ID)
	{
		// The zone is set now, before the delayed WatchVideo, so the ad shown uses this _ID.
		AdsManager.m_Instance.m_ZoneID = _ID;
		Invoke("WatchVideo", SoundFxManager.instance.PlayButtonClickSound());
	}
	
	void WatchVideo()
	{
		AdsManager.m_Instance.ShowAd();
	}
	
	public void OpenFacebookShare()
	{
		Invoke("Share", SoundFxManager.instance.PlayButtonClickSound());
	}
	
	void Share()
	{
		FBController.m_Instance.Share();
	}
	
	public void OpenFacebookInvite()
	{
		Invoke("Invite", SoundFxManager.instance.PlayButtonClickSound());
	}
	
	void Invite()
	{
		FBController.m_Instance.InviteFriend();
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CloseReward();			
		}
	}
}
