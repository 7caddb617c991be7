/*
 * Builds one piece out of tile sprites laid out from a 0/1 shape grid. RandomBlock fills matrix,
 * sizes the block from the Board tile dimensions and centres the tiles on the block's origin. The
 * other methods walk the same matrix, where null marks an empty cell, to count tiles, swap sprites
 * for the current skin, and start or stop the hint effect. RandomBlock must run before any of
 * them, since they all read matrix.
 */
using UnityEngine;

public class Block : MonoBehaviour {

	public Color color;
	public int[,] renderMatrix;
	public GameObject[,] matrix;
    public float blockWidth;
    public float blockHeight;
    /// <summary>
    /// World position of this block's slot in the block list, set by BlockList.
    /// </summary>
    public Vector3 posInBlockList;
    public GameObject tilePrefab;
    

	/// <summary>
	/// Returns the size in cells, with x the first index of matrix.
	/// </summary>
	public Vector2 getMatrixSize()
	{
		return new Vector2(matrix.GetLength(0), matrix.GetLength(1));
	}
    		
	// Use this for initialization
	void Start () {
	
	}
    

    /// <summary>
    /// When shapeMatrix is null, a random shape and its colour come from BlockRandomData and
    /// blockColor is ignored. isSmall only matters in that case.
    /// </summary>
    public void RandomBlock(bool isSmall, int[,] shapeMatrix, Color blockColor)
    {
        int[,] data = null;
        if (shapeMatrix != null)
        {
            data = shapeMatrix;
            color = blockColor;
        }else
        {
            data = BlockRandomData.getRandomShapeData(isSmall, out color);
        }

        matrix = new GameObject[data.GetLength(0), data.GetLength(1)];

        // A 3x2 shape gives blockWidth = 3 * tileWidth. startX and endY are the left and top
        // edges, because tiles are placed around the block's local origin.
        blockWidth = matrix.GetLength(0) * Board.tileWidth;
        blockHeight = matrix.GetLength(1) * Board.tileHeight;
        float startX = -blockWidth / 2f;
        float endY = blockHeight / 2f;


        Debug.Log("RENDER MATRIX");
        for (int i = 0; i < matrix.GetLength(0); i++)
        {
            string newLine = string.Empty;
            for (int j = 0; j < matrix.GetLength(1); j++)
            {

                newLine += data[i, j] + " ";

                // Cells holding 0 stay null in matrix, which is how the other methods tell empty
                // cells apart.
                if (data[i, j] >= 1)
                {

                    // Index i runs rightward from startX and j runs downward from endY, each
                    // offset by half a tile to reach the cell's centre. For example, with
                    // tileWidth 1 and three columns, i=0 lands at x = -1.5 + 0.5 = -1.
                    Vector3 localPosCell = new Vector3(startX + Board.tileWidth / 2 + Board.tileWidth * i, endY - Board.tileHeight / 2 - Board.tileWidth * j);
                    GameObject gbCell = (GameObject)Instantiate(tilePrefab, localPosCell, gameObject.transform.rotation);
                    gbCell.name = "Block Tile " + i + " - " + j;

                    gbCell.GetComponent<SpriteRenderer>().sprite = ThemeModeController.currentSkin.GetBlockSprite();
                    gbCell.transform.parent = gameObject.transform;
                    // Set after parenting so the position is relative to the block rather than to
                    // the world.
                    gbCell.transform.localPosition = localPosCell;
                    gbCell.GetComponent<SpriteRenderer>().color = color;

                    // Scales the tile so its rendered width becomes 90% of tileWidth, which leaves
                    // a small gap between neighbouring tiles.
                    float scale = (Board.tileWidth * 0.9f) / gbCell.GetComponent<Renderer>().bounds.size.x;
                    gbCell.transform.localScale = Vector3.one * scale;

                    matrix[i, j] = gbCell;
                }
            }
            Debug.Log(newLine);
        }


        //Create collider with maximum space 5x5
        GetComponent<BoxCollider>().size = new Vector3(Mathf.Max(blockWidth, Board.tileWidth * 5), Mathf.Max(blockHeight, Board.tileWidth * 5), 0);
    }

    /// <summary>
    /// The score equals the number of tiles. For example, the three-cell corner shape {{1,1},{1,0}}
    /// scores 3.
    /// </summary>
    public int getPointScored()
    {
        int score = 0;
        for (int x = 0; x < matrix.GetLength(0); x++)
        {
            for (int y = 0; y < matrix.GetLength(1); y++)
            {
                if (matrix[x, y]!= null)
                {
                    score = score + 1;
                }
            }
        }

        return score;
    }

    /// <summary>
    /// Only swaps sprites; the colours set in RandomBlock stay as they were.
    /// </summary>
    public void UpdateSkin()
    {
        for (int x = 0; x < matrix.GetLength(0); x++)
        {
            for (int y = 0; y < matrix.GetLength(1); y++)
            {
                GameObject gb = matrix[x, y];
                if (gb)
                {
                    gb.GetComponent<SpriteRenderer>().sprite = ThemeModeController.currentSkin.GetBlockSprite();
                }
            }
        }
    }

    public void RunHintAnimation(Vector3 blockHintScale)
    {
        // Pulses the whole block between its current scale and 1.5 times blockHintScale in a
        // ping-pong loop. Each tile's colour loops toward 1.5 times its RGB.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", blockHintScale * 1.5f, "delay", 0.2f, "time", 0.3f, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.easeInOutBack));
        for (int x = 0; x < matrix.GetLength(0); x++)
        {
            for (int y = 0; y < matrix.GetLength(1); y++)
            {
                GameObject gb = matrix[x, y];
                if (gb)
                {
                    Color newColor = gb.GetComponent<SpriteRenderer>().color;

                    iTween.ColorTo(gb, iTween.Hash("color", new Color(newColor.r * 1.5f, newColor.g * 1.5f, newColor.b * 1.5f), "delay", 0.2f, "time", 0.3f, "loopType", iTween.LoopType.loop));
                }
            }
        }
    }

    /// <summary>
    /// Undoes RunHintAnimation. It stops the tweens on the block and its tiles, and restores the
    /// given scale. It also resets both the material colour and the sprite colour so no tint from
    /// the colour loop remains.
    /// </summary>
    public void StopRunHintAnimation(Vector3 blockHintScale)
    {
        iTween.Stop(gameObject);
        gameObject.transform.localScale = blockHintScale;
        for (int x = 0; x < matrix.GetLength(0); x++)
        {
            for (int y = 0; y < matrix.GetLength(1); y++)
            {
                GameObject gb = matrix[x, y];
                if (gb)
                {
                    iTween.Stop(gb);

                    SpriteRenderer renderer = gb.GetComponent<SpriteRenderer>();
                    renderer.material.color = Color.white;
                    renderer.color = color;
                }
            }
        }
    }

    /// <summary>
    /// Gives the top-left cell in world units, treating transform.position as the block's centre. x
    /// is the left edge and y is the bottom of the top row. It uses the unscaled blockWidth and
    /// blockHeight, not the transform's scale.
    /// </summary>
    public Rect getTopLeftTileRect()
    {
        return new Rect(transform.position.x - blockWidth / 2, transform.position.y + blockHeight / 2 - Board.tileHeight, Board.tileWidth, Board.tileHeight);
    }
        
    // Update is called once per frame
    void Update () {
	
	}


}
