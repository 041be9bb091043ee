using UnityEngine;

/// <summary>
/// Generate coins in block.
/// Take care of coin positioning in Lane system 
/// 
/// Initial release 1.0.0
/// </summary>
public class GenerateCoinsInBlock : MonoBehaviour 
{
	private BlockScript myBlockScript;
	private ItemType[] leftLaneItem;	
	private ItemType[] centerLaneItem;	
	private ItemType[] rightLaneItem;

	void Start () 
	{
		// This component has to sit on the same object as a BlockScript, and the lane arrays are
		// copied here in Start.
		myBlockScript = GetComponent<BlockScript>();
		//Gets the lane informations from the block where coins are distributed 
		leftLaneItem = myBlockScript.leftLaneItem;
		centerLaneItem = myBlockScript.centerLaneItem;
		rightLaneItem = myBlockScript.rightLaneItem;

		//call for spawning 
		GenerateCoins();
	}
	/// <summary>
	/// Generates the coins.
	/// </summary>
	void GenerateCoins()
	{	
		//Generrate coins on all three lanes at the same time 
		for( int i = 0; i < myBlockScript.leftLaneItem.Length; i++ )
		{
			if( leftLaneItem[i] == ItemType.None )
				GenerateCoins(0, i );

			if( centerLaneItem[i] == ItemType.None )
				GenerateCoins(1, i);

			if( rightLaneItem[i] == ItemType.None )
				GenerateCoins(2, i);

		}
	}
	/// <summary>
	/// Generates the coins.
	/// </summary>
	/// <param name="laneIndex"> 0 left, 1 center, 2 right </param>
	/// <param name="positionIndex"> position index in block 0, 1, 2, 3 ... 4 </param>
	void GenerateCoins( int laneIndex, int positionIndex )
	{
		//0.5 = 50% chance to skip 
		if( Random.value < 0.5f )
			return;
		
		float pos;
		float height = 0.0f;
		
		//lane X position [ left-center-right ] 
		pos = GameManager.instance.lanePositions[ laneIndex ];
		
		float z = 0.0f;
		GameObject coin;

		//place each coin in a according to its index 
		for( int i = 0; i < 3; i++ )
		{
			//block position + train position + initial train gap + 3 
			z = transform.position.z + positionIndex * myBlockScript.trainLength + myBlockScript.initialTrainGap + 3.0f;

			//placement is in z with gap between each coin 
			z += i * GameManager.instance.gapBetweenCoins;
			
			//Spawn Coin from pool 
			coin = ObjectPoolingManager.instance.coinPool.GetObject();

			coin.transform.position = new Vector3( pos, height, z );
			coin.SetActive( true );
		}
	}
}
