using UnityEngine;

/// <summary>
/// Coin script.
/// Set as Trigger and rotate for eyecatcher (animation could do as well)
/// 
/// Initial release 1.0.0
/// </summary>
public class CoinScript : MonoBehaviour 
{
	public GameObject coinRenderer;

	private bool moveCoinTowardsPlayer;
	public float speed = 50f;

	void Start()
	{
		moveCoinTowardsPlayer = false;
	}

	void Update()
	{
		transform.Rotate( Vector3.up * Time.deltaTime * 120.0f );

		// The magnet pull applies only while the coin is on screen, so coins outside the camera
		// view stay where they are.
		if( moveCoinTowardsPlayer && coinRenderer.GetComponent<Renderer>().isVisible)
		{
			 transform.position = Vector3.MoveTowards( transform.position, PlayerScript.instance.transform.position, speed * Time.deltaTime );
			
		}
	}
	void OnTriggerEnter( Collider other )
	{
		// The pull starts only if the magnet is active at the moment the coin enters the collector
		// trigger.
		if( other.CompareTag( "CoinCollector" ) && PlayerPowerManager.instance.isMagnetEnabled )
		{
			moveCoinTowardsPlayer = true;
		}
	}

	/// <summary>
	/// Pooled coins are reused, so the pull flag is cleared on disable or a reused coin would fly
	/// straight to the player.
	/// </summary>
	void OnDisable()
	{
		moveCoinTowardsPlayer = false;
	}
}
