using UnityEngine;

/// <summary>
/// Block script.
/// Generate Train, Barigate and SlantTrain according to callback from block manager 
/// 
/// Initial release 1.0.0
/// Second release  1.2.0
///		- Add 3rd variation of obstacle 
///		- Add rock and small rock obstacles form pool 
/// </summary>
public class BlockScript : MonoBehaviour 
{	
	public static BlockScript instance;
	//Left Lane Spawn object list 
	public ItemType[] leftLaneItem;
	//Center Lane Spawn object list 
	public ItemType[] centerLaneItem;
	//Right Lane Spawn object list 
	public ItemType[] rightLaneItem;
	//initial gap from block start position to train 
	internal float initialTrainGap = 16.0f;
	/// <summary>
	/// Each slot index i in a lane array is one train length further along z, and slot 0 starts
	/// after initialTrainGap.
	/// </summary>
	internal float trainLength = 16.0f;
	
	void Awake()
	{
		instance = this;
		SwapLanes();
	}
	
	void Start () 
	{
		PopulateBlocks();
	}
	/// <summary>
	/// Swaps the lanes.
	/// Makes blocks inverted randomly.
	/// </summary>
	void SwapLanes()
	{
		// There is a 50% chance of mirroring the block by swapping the left and right lane arrays.
		float rand = Random.value;
		
		if( rand < 0.5f )
		{
			ItemType[] temp = leftLaneItem;
			leftLaneItem = rightLaneItem;
			rightLaneItem = temp;
		}
	}
	/// <summary>
	/// Populates all three lanes objects.
	/// </summary>
	internal void PopulateBlocks()
	{
		// The lane indices 0, 1 and 2 select entries of GameManager.lanePositions, so that array
		// needs at least three values.
		PopulateAColumn(leftLaneItem, 0 );
		PopulateAColumn(centerLaneItem, 1);
		PopulateAColumn(rightLaneItem, 2);
	}
	/// <summary>
	/// Populates (spawn) object into lane acording to declared objects 
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="lanePos">Lane position.</param>
	void PopulateAColumn( ItemType[] data, int lanePos)
	{	
		//counts and content of ItemType[] leftLaneItem - varies for different blocks !
		for( int i = 0; i < data.Length; i++ )
		{
			// A slot marked None stays empty of obstacles; GenerateCoinsInBlock fills these same
			// empty slots with coins.
			if( data[i] == ItemType.None )
				continue;

			if( data[i] == ItemType.Train )
			{
				CreateTrain( i, lanePos );
			}
			if( data[i] == ItemType.SlantTrain )
			{
				CreateSlantTrain( i, lanePos );
			}
			if( data[i] == ItemType.Barigade )
			{
				CreateBarigade( i, lanePos );
			}
		}
	}
	/// <summary>
	/// Creates the train.
	/// </summary>
	/// <param name="i"> position index in block </param>
	/// <param name="lanePos"> 0, 1 or 2 for current block </param>
	void CreateTrain( int i, int lanePos )
	{
		//lane position comes from the lane Position array, where the obstacles (i) is placed 
		float pos = GameManager.instance.lanePositions[lanePos];
		
		//height from ground 
		float height = 0.0f;

		//trainLength = 16 Units + start offset = 16 
		//!!!! more than start offset is the position of the first obstacle !
		float z = initialTrainGap + i * trainLength;

		//target position relative to current block 
		Vector3 blockPosition = new Vector3( pos, height, z ) + transform.position;

		// Obstacles come from pools and are not parented to the block, so DestroyObstacle is what
		// returns them to their pool.
		GameObject obstacle;
		//(1) Spawn from pool 
		//pick random rock from pool 
		int index = Random.Range( 0, ObjectPoolingManager.instance.RockPool.Length );
		//Get gameobject from pool 
		obstacle = ObjectPoolingManager.instance.RockPool[ index ].GetObject();
		//set object position 
		obstacle.transform.position = blockPosition;
		//activate object 
		obstacle.SetActive( true );	
	}
	/// <summary>
	/// Creates the slantTrain.
	/// </summary>
	void CreateSlantTrain( int i, int lanePos )
	{
		//see CreateTrain 
		float pos = GameManager.instance.lanePositions[lanePos];
		
		float height = 0.0f;
		
		float z = initialTrainGap + i * trainLength;
		
		Vector3 blockPosition = new Vector3( pos, height, z ) + transform.position;

		//pick random "slant rock"
		int index = Random.Range( 0, ObjectPoolingManager.instance.SlantRockPool.Length );
		//Get required object form pool 
		GameObject obstacle = ObjectPoolingManager.instance.SlantRockPool[ index ].GetObject();
		//set position 
		obstacle.transform.position = blockPosition;
		//activate 
		obstacle.SetActive( true );
	}
	/// <summary>
	/// Creates the Barigade.
	/// </summary>
	void CreateBarigade( int i, int lanePos )
	{
		//see CreateTrain 
		float pos = GameManager.instance.lanePositions[lanePos];
		
		float height = 0.0f;
		
		float z =  initialTrainGap + i * trainLength;

		Vector3 blockPosition = new Vector3( pos, height, z ) + transform.position;

		GameObject obstacle;

		//(2) Spawn from pool 
		int index = Random.Range( 0, ObjectPoolingManager.instance.SmallRockPool.Length );
		// Despite the name, a barricade spawns a small rock taken from SmallRockPool.
		obstacle = ObjectPoolingManager.instance.SmallRockPool[ index ].GetObject();
		obstacle.transform.position = blockPosition;
		obstacle.SetActive( true );
	}
}
