using UnityEngine;

/// <summary>
/// Destroy barriers.
/// Invoke repeating function to check for gameobject Z axis.
/// If camera pos goes past z axis disables it to be reused by pool 
/// 
/// Initial release 1.0.0
///	
/// Changed for pooling
/// </summary>
public class DestroyObstacle : MonoBehaviour 
{
	void OnEnable() 
	{
		// The check is restarted on every OnEnable because pooled objects are enabled many times.
		InvokeRepeating("CheckForCameraPosition", 1.0f, 1.0f );
	}
	void CheckForCameraPosition()
	{
		if( transform.position.z < Camera.main.transform.position.z )
		{
			// The parent is disabled, so this script has to sit on a child of the pooled obstacle.
			transform.parent.gameObject.SetActive(false);
		}
	}
}
