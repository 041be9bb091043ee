using UnityEngine;

/// <summary>
/// Game services controller.
/// Signs in to the game services, reports achievements and scores, opens their screens.
/// </summary>
public class GameServicesController : MonoBehaviour 
{
	public static GameServicesController instance;
	public string m_LeaderBoardID;

	void Awake()
	{
		instance = this;
		Social.localUser.Authenticate( OnDone );
	}

	public void ReportAchievment( string _ID, float _Progress )
	{
		Social.ReportProgress( _ID, _Progress, OnDone );
	}

	public void SubmitScoreToLeaderBoard( int _Score )
	{
		Social.ReportScore( _Score, m_LeaderBoardID, OnDone );
	}

	public void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}

	void OnDone( bool _Success )
	{
		if( !_Success )
			Debug.Log( "Game services request failed" );
	}
}
