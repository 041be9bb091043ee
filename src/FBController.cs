using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Facebook controller.
/// Shares the game's store link and invites friends.
/// </summary>
public class FBController : MonoBehaviour 
{
	public static FBController m_Instance;
	public string m_StoreLink;
	public string m_InviteMessage;

	void Awake()
	{
		m_Instance = this;
		FB.Init();
	}

	public void Share()
	{
		FB.ShareLink( new System.Uri( m_StoreLink ) );
	}

	public void InviteFriend()
	{
		FB.AppRequest( m_InviteMessage );
	}
}
