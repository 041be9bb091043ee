using UnityEngine;

/// <summary>
/// Block manager.
/// Generate next block, place first block and tutorial block at top 
/// 
/// Initial release 1.0.0
/// Second release  1.2.2
///		- Add Support for Tutorial Block 
/// </summary>
public class BlockManager : MonoBehaviour 
{
	public static BlockManager instance;
	public GameObject TutorialBlock = null;	
	public GameObject firstBlock;
	public GameObject[] blockPrefabs;

	private GameObject blockContainer;
	private GameObject tempBlock;

	/// <summary>
	/// A run places one tutorial block first when the tutorial is on, then the fixed first block,
	/// and after that only random prefabs.
	/// </summary>
	private bool isFirstBlock = true;
	private int isTutorial;

	void Awake()
	{
		instance = this;
		//Create block container that holds all blocks 
		blockContainer = new GameObject( "All Blocks" );
		// The tutorial flag is read once per scene load; a missing key means the tutorial is off
		// here, even though GamePlayGUI treats a missing key as on.
		isTutorial = PlayerPrefs.GetInt( "GameGuideOn", 0 );
	}
	/// <summary>
	/// Generates the block according to position [POS] 
	/// </summary>
	/// <param name="pos">Next block position pos.</param>
	internal void GenerateBlock(Vector3 pos)
	{
		//If Tutorial is active place tutorial block first 
		if( isTutorial == 1 )
		{
			//Disable tutorial for next block  
			isTutorial = 0;
			
			tempBlock = Instantiate(TutorialBlock, pos, Quaternion.identity );
			tempBlock.transform.parent = blockContainer.transform;

			//this line disables tutorial for next game 
			PlayerPrefs.SetInt( "GameGuideOn", 0 );
		}
		//If it is the first one spawn firstblock
		else if (isFirstBlock)
		{
			tempBlock = Instantiate(firstBlock, pos, Quaternion.identity);
			tempBlock.transform.parent = blockContainer.transform;

			isFirstBlock = false;
		}
		else
		{
			//pick a random block and spawn it 
			int index = Random.Range(	0, blockPrefabs.Length );

			tempBlock = Instantiate(

				blockPrefabs[index], 
				pos, 	Quaternion.identity);

			tempBlock.transform.parent = blockContainer.transform;
		}
	}
}
