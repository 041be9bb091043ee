/*
 * Keeps one notification helper across scene loads. When the app pauses with IsNotificationOn set
 * to 1, it schedules reminder id 1 for 12 hours (12 × 3600 seconds) later, and it cancels that
 * reminder on resume.
 */
using UnityEngine;

public class PushController : MonoBehaviour 
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		UTNotifications.Manager.Instance.Initialize ( false, UTNotifications.ClearBehaviour.None );
	}

	void OnApplicationPause(bool pauseStatus)
	{		
		if(pauseStatus)
		{
			if(PlayerPrefs.GetInt("IsNotificationOn") == 1)
			{
				UTNotifications.Manager.Instance.ScheduleNotification ( 12 * 3600, "Aboki Run", "Don't forget to play Aboki Run", 1 );
			}
		}
		else
		{
			UTNotifications.Manager.Instance.CancelNotification ( 1 );
		}
	}
	
}
