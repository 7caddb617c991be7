/*
 * Supplies random piece shapes, their colours and their rotations from one lazily created shared
 * instance. Construction deals one colour to each regular shape from a shuffled bag.
 * getRandomShapeData picks a shape, takes the colour at the same index, and returns one of four
 * orientations from getRotatedMatrix. RandomShapeColors deals the colours again.
 */
using UnityEngine;
using System.Collections;

public class BlockRandomData{

    /// <summary>
    /// Shapes as 0/1 grids, where the first index is the x column in Block.RandomBlock. There are
    /// nine entries, and each takes its colour from the same index in randomShapeColors.
    /// </summary>
    public int[][,] shapeData = new int[][,]{

		new int[,]{{1,1},
					{1,0}},

		new int[,]{{1,1,1},
					{1,0,0},
					{1,0,0}},

		new int[,]{{1,1,1},
					{1,1,1},
					{1,1,1}},
		
		new int[,]{{1,1},
					{1,1}},

		new int[,]{{1}},

		new int[,]{{1,1}},
		new int[,]{{1,1,1}},
		new int[,]{{1,1,1,1}},
		new int[,]{{1,1,1,1,1}},
		
	};

	public int[][,] shapeDataBig;

	/// <summary>
	/// Holds only the single cell, so its colour is always randomShapeColors[0].
	/// </summary>
	public int[][,] shapeDataSmall = new int[][,]{

		new int[,]{{1}},
		
	};
	
	public Color[] shapeColors = new Color[]{
		Utilities.hexToColor("29d5b1"),
		Utilities.hexToColor("48bee1"),
		Utilities.hexToColor("e36459"),
		Utilities.hexToColor("92dc61"),
		Utilities.hexToColor("ee6983"),
		Utilities.hexToColor("44cb89"),
		Utilities.hexToColor("f49554"),
		Utilities.hexToColor("ffc651"),
		Utilities.hexToColor("7b8ed2")};

    /// <summary>
    /// Holds one colour per entry of shapeData, filled by ShuffleShapeColors.
    /// </summary>
    public ArrayList randomShapeColors = new ArrayList();
	public BlockRandomData()
	{
		ShuffleShapeColors();
    }
	
	static BlockRandomData sharedInstance = null;
	
	public static BlockRandomData getSharedInstance()
	{
		if (sharedInstance == null)
		{
			sharedInstance = new BlockRandomData();
		}
		
		return sharedInstance;
	}

	/// <summary>
	/// Returns any palette colour, independent of the colours dealt to shapes.
	/// </summary>
	public static Color getRandomColor()
	{
		BlockRandomData instance = getSharedInstance();
		int num = instance.shapeColors.Length;
		int indexRandom = UnityEngine.Random.Range(0, num);

		return instance.shapeColors[indexRandom];
	}
    /// <summary>
    /// Draws without replacement from a bag of the palette and refills the bag when it empties.
    /// With nine shapes and nine colours, each shape gets a distinct colour.
    /// </summary>
    void ShuffleShapeColors()
    {
		randomShapeColors.Clear ();
		ArrayList bagOfColors = new ArrayList (shapeColors);

		for (int i = 0; i<shapeData.Length; i++) {
			int randomIndex = UnityEngine.Random.Range(0, bagOfColors.Count);
			randomShapeColors.Add(bagOfColors[randomIndex]);
			bagOfColors.RemoveAt(randomIndex);
			if (bagOfColors.Count == 0)
			{
				bagOfColors = new ArrayList(shapeColors);
			}
		}
    }

	public static void RandomShapeColors()
	{
		BlockRandomData instance = getSharedInstance();
		instance.ShuffleShapeColors();
	}

	public static int[,] getRandomShapeData(bool isSmall, out Color color)
	{
		int[,] matrix = null;

		if (isSmall)
		{
			int num = BlockRandomData.getSharedInstance().shapeDataSmall.Length;
			int indexRandom = UnityEngine.Random.Range(0, num);

			matrix = BlockRandomData.getSharedInstance().shapeDataSmall[indexRandom];

            // Looks up the colour by the shape's index, so a shape keeps its colour until the
            // colours are dealt again.
            color = (Color)BlockRandomData.getSharedInstance().randomShapeColors[indexRandom];
        }else
		{
			int num = BlockRandomData.getSharedInstance().shapeData.Length;
			int indexRandom = UnityEngine.Random.Range(0, num);
			matrix = BlockRandomData.getSharedInstance().shapeData[indexRandom];
            color = (Color)BlockRandomData.getSharedInstance().randomShapeColors[indexRandom];

        }


		// The integer overload of Range excludes its upper bound, so rotate is 0 to 3.
		int rotate = UnityEngine.Random.Range(0, 4);

		int[,] shapeData = getRotatedMatrix(rotate, matrix);

        Debug.Log("=== ROTATED MATRIX");
        for (int x = 0; x < shapeData.GetLength(0); x++)
        {
			string newLine = string.Empty;
            for (int y = 0; y < shapeData.GetLength(1); y++)
            {
                newLine += shapeData[x, y] + " ";
            }
            Debug.Log(newLine);

        }

        return shapeData;
	}

	/// <summary>
	/// Case 1 reverses both axes. Cases 2 and 3 swap the dimensions (a 1x3 line becomes 3x1) and
	/// read the source from opposite ends, giving the two quarter turns. Any rotate outside 0 to 3
	/// returns null.
	/// </summary>
	public static int[,] getRotatedMatrix(int rotate, int[,] matrix)
	{
		int[,] rotatedMatrix = null;

		int width = matrix.GetLength(0);
		int height = matrix.GetLength(1);

		if (rotate == 0)
		{
			// Returns the shared shape array itself rather than a copy, so changing the result
			// would alter shapeData.
			return matrix;
		}else if(rotate == 1) //rotate 180
		{
            rotatedMatrix = new int[width, height];

            for(int i = 0; i < rotatedMatrix.GetLength(0); i++)
			{
				for (int j = 0; j < rotatedMatrix.GetLength(1); j++)
				{
					rotatedMatrix[i,j] = matrix[width-1-i, height-1-j];
				}
			}
		}else if(rotate == 2) //rotate 90
		{
            rotatedMatrix = new int[height, width];
            for(int i = 0; i < rotatedMatrix.GetLength(0); i++)
			{
				for (int j = 0; j < rotatedMatrix.GetLength(1); j++)
				{
					rotatedMatrix[i,j] = matrix[j,height-1-i];
				}
			}
		}else if(rotate == 3) //rotate 90
		{
            rotatedMatrix = new int[height, width];
            for(int i = 0; i < rotatedMatrix.GetLength(0); i++)
			{
				for (int j = 0; j < rotatedMatrix.GetLength(1); j++)
				{
					rotatedMatrix[i,j] = matrix[width-1-j,i];
				}
			}
		}
		
		return rotatedMatrix;
	}
}
