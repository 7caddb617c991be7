/*
 * Keeps a row of three Block pieces and refills it. listBlocks holds three slots, with null
 * meaning the slot is empty. RandomBlocks refills only when every slot is empty: it spreads new
 * blocks evenly across the camera width and slides the whole row in from the right. RemoveBlock
 * and Reset empty slots and then ask RandomBlocks for a refill. ReplaceBlockWithSmallBlock swaps
 * one block for a small shape in the same slot.
 */
using UnityEngine;
using System.Collections;

public class BlockList : MonoBehaviour {

    /// <summary>
    /// Start adds three nulls, matching this count, so RandomBlocks can assign blocks by index.
    /// </summary>
    private int numRandomBlocks = 3;
    public ArrayList listBlocks;
    float maxHeight;
    /// <summary>
    /// Set in RandomBlocks and reused by ReplaceBlockWithSmallBlock, so all blocks share the same
    /// scale.
    /// </summary>
    float scale;
    public float blockListHeight;
    public GameObject blockPrefab;
    public GameObject tilePrefab;

	// Use this for initialization
	void Start () {
        if (listBlocks == null)
        {
            listBlocks = new ArrayList(numRandomBlocks);
	        listBlocks.Add(null);
	        listBlocks.Add(null);
	        listBlocks.Add(null);
        }
	}
		
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateSkin()
    {
        foreach (GameObject gbBlock in listBlocks)
        {
            if (gbBlock)
            {
                gbBlock.GetComponent<Block>().UpdateSkin();
            }
        }
    }

    public void RandomBlocks()
    {
        // Returns early while any slot still holds a block, so new pieces arrive only after all
        // three are used.
        foreach (GameObject gb in listBlocks)
        {
            if (gb!=null)
            {
                return;
            }
        }
		AudioManager.PlaySound(AudioManager.Instance().newBlocks);

		// Fits an area eight tiles tall into blockListHeight. For example, tileHeight 1 and
		// blockListHeight 2 give a scale of 0.25.
		maxHeight = Board.tileHeight * 8;
        scale = (blockListHeight / maxHeight);
        Bounds bounds = Utilities.OrthographicBounds();
        float totalWidth = bounds.size.x;

        
	
        float deltaWidth = totalWidth / numRandomBlocks;

        

        // Index of the one slot that gets a shape checked against the board.
        int num = UnityEngine.Random.Range(0, numRandomBlocks);


		Board _board = GameController.sharedGameController.board.GetComponent<Board>();

        for (int i = 0; i < numRandomBlocks; i++)
        {
            Vector3 localPosBlock = new Vector3();
            // Centres block i in its third of the camera width. With totalWidth 6, deltaWidth is
            // 2, so x comes out as -2, 0 and 2.
            localPosBlock.x = deltaWidth * (i + 0.5f) - ( totalWidth / 2 );


            GameObject gbBlock = (GameObject)Instantiate(blockPrefab, localPosBlock,
        		                                       gameObject.transform.rotation);


            
            Block block = gbBlock.GetComponent<Block>();



			// Runs only while CheckGameOver returns null. Ten regular shapes are tried until
			// CheckMatrixCanFillInBoard accepts one. If all ten fail, the next pass takes a small
			// shape without checking it.
			if (i == num && _board.CheckGameOver()==null)
			{
				int tryCount = 0;

				Color color;
				int[,] matrix = null;
				do{
					if (tryCount == 10)
					{
						matrix = BlockRandomData.getRandomShapeData(true, out color);
						break;
					}
					matrix = BlockRandomData.getRandomShapeData(false, out color);
					tryCount = tryCount + 1;

				} while ( !_board.CheckMatrixCanFillInBoard(matrix) );

				block.RandomBlock(false, matrix, color);

			}else
			{
				block.RandomBlock(false, null, Color.white);
			}


			gbBlock.transform.parent = gameObject.transform;
            localPosBlock.y = 0;

            gbBlock.transform.localPosition = localPosBlock;
            // Computed before the row is moved away for its slide-in, so this is the block's final
            // resting place.
            block.posInBlockList = gameObject.transform.TransformPoint(localPosBlock);
            gbBlock.transform.localScale = Vector3.one * scale;

            listBlocks[i] = gbBlock;
        }

        Vector3 finalPos = gameObject.transform.position;
        
        
        // Moves the row to x = 1.5 * totalWidth, then tweens it back to finalPos over half a
        // second.
        Vector3 newPos = new Vector3(totalWidth * 1.5f, finalPos.y, finalPos.z);
        
        
        gameObject.transform.position = newPos;

        iTween.MoveTo(gameObject, finalPos, 0.5f);

    }

    /// <summary>
    /// The block must be in listBlocks. Its slot is cleared before RandomBlocks runs, so a refill
    /// happens once all slots are empty.
    /// </summary>
    public void RemoveBlock(GameObject block)
    {
        int index = listBlocks.IndexOf(block);
        listBlocks[index] = null;
        Destroy(block);
        RandomBlocks();
    }

    public void ReplaceBlockWithSmallBlock(GameObject block)
    {
        // The new block spawns at the old block's world position, then tweens to the centre of the
        // same slot over one second.
        Vector3 localPosBlock = block.transform.position;

        int index = listBlocks.IndexOf(block);


        GameObject gbBlock = (GameObject)Instantiate(blockPrefab, localPosBlock,
                                                   gameObject.transform.rotation);



        Block aBlock = gbBlock.GetComponent<Block>();
        aBlock.RandomBlock(true, null, Color.white);

        gbBlock.transform.parent = gameObject.transform;

        gbBlock.transform.localScale = Vector3.one * scale;

        // Reuses the slot index, so the list still holds exactly three entries.
        listBlocks[index] = gbBlock;

        Destroy(block);

		Bounds bounds = Utilities.OrthographicBounds();
		float totalWidth = bounds.size.x;


		float deltaWidth = totalWidth / numRandomBlocks;

		
		Vector3 fixedPos = new Vector3();

		fixedPos.x = deltaWidth * (index + 0.5f) - ( totalWidth / 2 );
		fixedPos.y = 0;

		aBlock.posInBlockList = gameObject.transform.TransformPoint(fixedPos);

		iTween.MoveTo(gbBlock, gameObject.transform.TransformPoint(fixedPos), 1);
    }

    /// <summary>
    /// Destroys every block and clears all slots, so the following RandomBlocks call always
    /// refills.
    /// </summary>
    public void Reset()
    {
        for(int i = 0; i < listBlocks.Count; i++)
        {
            GameObject block = (GameObject)listBlocks[i];
            listBlocks[i] = null;
            Destroy(block);
           
        }
		RandomBlocks();
    }
}
