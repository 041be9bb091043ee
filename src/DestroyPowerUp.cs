using UnityEngine;
/// <summary>
/// Destroy power up.
/// Invoke repeating function to check for gameobject Z axis.
/// If power up position is behind camera destroys it  
/// 
/// Initial release 1.0.0
/// </summary>
public class DestroyPowerUp : MonoBehaviour 
{
	/// <summary>
	/// Start this instance.
	/// Starts the invok repeat instance 
	/// </summary>
	void Start() 
	{
		InvokeRepeating(	"CheckForCameraPosition", 
		                	1.0f, 
		                	1.0f );
	}
	/// <summary>
	/// Checks for camera position.
	/// if power-up position is behind camera destroys it
	/// </summary>
	void CheckForCameraPosition()
	{
		if( transform.position.z < Camera.main.transform.position.z )
		{
			//Destroy 
			PowerUpGenerator.instance.isPowerOnScreen = false;

			Destroy( transform.parent.gameObject );
		}
	}
}
