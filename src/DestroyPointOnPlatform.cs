using UnityEngine;

/// <summary>
/// Destroy platform.
/// Invoke repeating function to check for gameobject Z axis.
/// If platform position is behind camera spawns it in front of the camera  
/// 
/// Initial release 1.0.0
/// - reposition platform 
///	
/// Changed for initial platform manager 
/// </summary>
public class DestroyPointOnPlatform : MonoBehaviour 
{
	/// <summary>
	/// Start this instance.
	/// Starts the invok repeat instance 
	/// </summary>
	void Start() 
	{
		// The check runs once per second, so a platform can sit behind the camera for up to a
		// second before it is moved.
		InvokeRepeating(	"CheckForCameraPosition", 
		                1.0f, 
		                1.0f );
	}
	/// <summary>
	/// Checks for camera position.
	/// if platform is behind camera re-position it in front of camera 
	/// </summary>
	void CheckForCameraPosition()
	{
		if( transform.position.z < Camera.main.transform.position.z )
		{
			//re-position platform 
			PlatformManager.instance.RePosition(transform.parent);
		}
	}
}
