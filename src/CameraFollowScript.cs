using UnityEngine;

/// <summary>
/// Camera follow script.
/// Camera follow the player game object 
/// 
/// Initial release 1.0.0
/// Second release  1.1.1
///		- Prevent camera to go into the void by lowering camera down when player is not on platform 
/// </summary>
public class CameraFollowScript : MonoBehaviour 
{
	public Transform target; 
	float distance; 
	float height; 
	float currentHeight;
	float currentXPos;
	float currentBaseHeight;
	/// <summary>
	/// base height is used to lower camera down if player is not on platform 
	/// </summary>
	public float baseHeight;

	[AddComponentMenu ("Camera-Control/Smooth Follow")]
	public float horizontalSpeed = 2.0f;


	void Awake()
	{
		height = this.transform.position.y;
		// The camera offset is taken from its placement in the scene at load, so the z gap to the
		// player stays constant during the run.
		distance = this.transform.position.z - target.position.z;
		currentHeight = height;
	}

	void  LateUpdate ()
	{
		//if there is no target return 
		if( !target) return;
		
		currentXPos = Mathf.Lerp(currentXPos, target.position.x, horizontalSpeed * Time.deltaTime);
		// In the air the camera's base height follows PlayerScript.baseHeight; once grounded it
		// uses the player's real y.
		baseHeight = PlayerScript.instance.baseHeight;

		if( PlayerScript.instance.controller.isGrounded )
			baseHeight = target.transform.position.y;
			
		// The camera drops at no more than 50 units per second, so a sudden change in base height
		// is eased rather than snapped.
		currentBaseHeight = Mathf.MoveTowards( currentBaseHeight, baseHeight, 50.0f * Time.deltaTime );

		transform.position = new Vector3( currentXPos, currentHeight + currentBaseHeight, target.position.z + distance);
	}
}
