/*
 * Builds and runs a 12 by 12 grid for a block-placing game. InitBoard lays out background tiles in
 * matrix, and matrixFill records which cells hold placed tiles, with null meaning empty. Both
 * grids are indexed [i, j], where i runs right along x and j runs down from the top row.
 * CheckBlockIsValid tests a block's fit and refreshes the highlight. SetSelectedBlock drops the
 * block's tiles in, clears and scores full lines and, in Bomb mode, plants bombs. InitBoard must
 * run before any other grid call.
 */
using UnityEngine;
using System.Collections;

public class Board : MonoBehaviour {
	public GameController.GameMode gameMode;
	/// <summary>
	/// Background tiles, one per cell, created by InitBoard; Reset leaves them in place.
	/// </summary>
	public GameObject[,] matrix;
	public GameObject[,] matrixFill;
	public float boardWidth;
	public float boardHeight;

	private Bounds cameraBounds;
	private int matrixWidth = 12;
	private int matrixHeight = 12;
	/// <summary>
	/// Placements since the last bomb was planted in Bomb mode; a bomb is planted when this reaches
	/// 5.
	/// </summary>
	private int bombGenerateCount = 0;
	/// <summary>
	/// Static, so every Board shares the size set by the most recent InitBoard call.
	/// </summary>
	public static float tileWidth;
	public static float tileHeight;

	public GameObject tilePrefab;
	public static float padding;

	public GameObject testTile;

	/// <summary>
	/// Background tiles tinted by HighlightForSelectedBlock, kept so ClearHighlightedTiles can
	/// restore their colour.
	/// </summary>
	public ArrayList highlightedTiles;

	AudioSource audioSourceFill1;
	AudioSource audioSourceFill2;

	// Use this for initialization
	void Start () {
		// Two sources let the pair of line-clear clips overlap; they exist only after Start has
		// run.
		audioSourceFill1 = gameObject.AddComponent<AudioSource> ();
		audioSourceFill1.playOnAwake = false;

		audioSourceFill2 = gameObject.AddComponent<AudioSource> ();
		audioSourceFill2.playOnAwake = false;

	}

	/// <summary>
	/// The board is a square whose side is the smaller of 90% of the camera's visible width and
	/// expectedBoardHeight, split into 12 tiles each way. Example: visible width 10 and
	/// expectedBoardHeight 7 give a side of min(9, 7) = 7 and tiles about 0.583 wide.
	/// </summary>
	public void InitBoard(float expectedBoardHeight){
		Debug.Log ("width height :" + Screen.width + " " + Screen.height);
		matrix = new GameObject[matrixWidth, matrixHeight];
		matrixFill = new GameObject[matrixWidth, matrixHeight];
		highlightedTiles = new ArrayList ();

		cameraBounds = Utilities.OrthographicBounds ();

		var cameraWidth = cameraBounds.size.x * 0.9f;
		boardHeight = boardWidth = Mathf.Min (cameraWidth, expectedBoardHeight);
		tileWidth = boardWidth / matrixWidth;
		tileHeight = tileWidth;

		// Rows start at the top edge and move down, so j = 0 is the top row; each tile centre sits
		// half a tile in from the edges.
		var startY = boardHeight / 2f;
		for (int j = 0; j < matrixHeight; ++j) {
			var startX = -boardWidth / 2f;
			for(int i = 0; i < matrixWidth; ++i){
				GameObject tile = (GameObject)Instantiate (tilePrefab, new Vector3 (startX + tileWidth / 2f, startY - tileHeight / 2f), this.gameObject.transform.rotation);
				tile.name = "Tile Bgr " + i + " - " + j;
				tile.GetComponent<SpriteRenderer>().sortingLayerName = "Board";
				tile.GetComponent<SpriteRenderer>().sprite = ThemeModeController.currentSkin.GetBgrSprite();
				tile.GetComponent<SpriteRenderer>().color = ThemeModeController.currentSkin.GetBgrColor();
				tile.transform.parent = this.gameObject.transform;
				// Shrinks the sprite to 90% of the tile width, leaving a gap between neighbouring
				// tiles.
				var scaleFactor = tileWidth*0.9f / tile.GetComponent<Renderer>().bounds.size.x;
				tile.transform.localScale = Vector3.one * scaleFactor;
				matrix[i, j] = tile;
				startX += tileWidth;
			}
			startY -= tileHeight;
		}
	}

	/// <summary>
	/// Destroys every placed tile and empties its cell, then clears highlights, re-randomises the
	/// shape colours and restarts the bomb counter.
	/// </summary>
	public void Reset(){
		for (int j = 0; j < matrixFill.GetLength(0); j++) {
			for( int i = 0; i < matrixFill.GetLength(1); i++){
				GameObject tile = matrixFill[j,i];
				Destroy( tile);
				matrixFill[j,i] = null;
			}
		}
		highlightedTiles.Clear ();
		BlockRandomData.RandomShapeColors ();
		bombGenerateCount = 0;
	}

	/// <summary>
	/// Background tiles take the skin's sprite and colour; placed tiles take only its block sprite,
	/// so they keep their own colour.
	/// </summary>
	public void UpdateSkin () {
		for (int j = 0; j < matrix.GetLength(0); j++) {
			for( int i = 0; i < matrix.GetLength(1); i++){
				GameObject tile = matrix[j,i];
				if(!tile){
					continue;
				}

				tile.GetComponent<SpriteRenderer>().sprite = ThemeModeController.currentSkin.GetBgrSprite();
				tile.GetComponent<SpriteRenderer>().color = ThemeModeController.currentSkin.GetBgrColor();
			}
		}

		for (int j = 0; j < matrixFill.GetLength(0); j++) {
			for( int i = 0; i < matrixFill.GetLength(1); i++){
				GameObject tile = matrixFill[j,i];
				if(!tile){
					continue;
				}
				tile.GetComponent<SpriteRenderer>().sprite = ThemeModeController.currentSkin.GetBlockSprite();
			}
		}
	}

	/// <summary>
	/// An out-of-range index returns false, so a cell off the board reads as occupied, never as
	/// empty.
	/// </summary>
	public bool CheckTileIsEmpty(int i, int j){
		if(i >= 0 && i < matrixFill.GetLength (0) && j >= 0 && j < matrixFill.GetLength(1)){
			GameObject tile = matrixFill [i, j];
			return tile == null;
		}
		return false;
	}

	/// <summary>
	/// Adopts an existing tile object into a fill cell: it is reparented to the board, put on the
	/// BoardFill layer and snapped onto that cell's background tile. Out-of-range indexes are
	/// ignored.
	/// </summary>
	public void SetTileSelected(GameObject tile, int i, int j){
		if(i >= 0 && i < matrixFill.GetLength (0) && j >= 0 && j < matrixFill.GetLength(1)){
			matrixFill [i, j] = tile;
			var boardTile = matrix[i, j];
			tile.transform.parent = this.transform;
			tile.GetComponent<SpriteRenderer>().sortingLayerName = "BoardFill";
			tile.name = "Tile Fill " + i + " - " + j;

			tile.transform.position = boardTile.transform.position;
		}
	}

	/// <summary>
	/// Measures from the board's top-left corner, the outer corner of tile [0, 0]. Example: tile
	/// width 0.5 and a centre 0.8 right of and 1.3 below that corner give i = floor(1.6) = 1 and j
	/// = floor(2.6) = 2. A point left of or above the board gives a negative index.
	/// </summary>
	public Vector2 GetTopLeftIndexOfBlock(GameObject block){
		Block blockObj = block.GetComponent<Block>();
		Rect rect = blockObj.getTopLeftTileRect();
		testTile.transform.position = rect.center;
		Vector3 tileCenter = rect.center;

		var tile0xy = matrix [0, 0];
		var boardCorner = new Vector3 (tile0xy.transform.position.x-tileWidth/2f, tile0xy.transform.position.y + tileWidth / 2f);

		var diff = tileCenter - boardCorner;
		int i = Mathf.FloorToInt (diff.x / tileWidth);
		// World y grows upward while j grows downward, hence the negated difference.
		int j = Mathf.FloorToInt (-diff.y / tileHeight);
		return new Vector2 (i, j);
	}

	/// <summary>
	/// With highlight set, the old tint is always cleared first, so a block moved off a valid spot
	/// leaves no stale highlight.
	/// </summary>
	public bool CheckBlockIsValid(GameObject block, bool highlight){
		bool result = CheckBlockCanFillInBoard (block);
		if (highlight) {
			ClearHighlightedTiles();	
			if(result){
				HighlightForSelectedBlock (block);
			}
		}
		return result;
	}


	/// <summary>
	/// Tries every cell as the top-left anchor and returns at the first fit; non-zero entries count
	/// as filled cells.
	/// </summary>
	public bool CheckMatrixCanFillInBoard(int[,] matrix){
		for (int i = 0; i < matrixFill.GetLength (0); i++) {
			for(int j = 0; j < matrixFill.GetLength(1); j++){
				if(CheckMatrixCanFillInBoardWithIndex(matrix, new Vector2(i, j))){
					return true;
				}
			}
		}
		return false;
	}

	public bool CheckMatrixCanFillInBoardWithIndex(int[,] matrix, Vector2 topLeftIndex){
		int i = (int)topLeftIndex.x;
		int j = (int)topLeftIndex.y;

		// The shape's whole bounding box must lie on the board, even where its edge entries are
		// zero.
		if (i >= 0 && i < matrixFill.GetLength (0) && j >= 0 && j < matrixFill.GetLength(1) && i+ matrix.GetLength(0)-1 < matrixFill.GetLength (0) && j+matrix.GetLength(1)-1 < matrixFill.GetLength(1)) {
			bool canFillIn = true;

			for(i = 0; i < matrix.GetLength(0); i++){
				for(j = 0; j < matrix.GetLength(1); j++){
					int val = matrix[i,j];
					if(val != 0){
						int ii = (int)topLeftIndex.x + i;
						int jj = (int)topLeftIndex.y + j;
						if(!CheckTileIsEmpty(ii, jj)){
							canFillIn = false;
							break;
						}
					}
				}
			}

			return canFillIn;
		}
		return false;
	}

	public bool CheckBlockCanFillInBoard(GameObject block){
		if (block == null) {
			return false;
		}
		Vector2 topLeftIndex = GetTopLeftIndexOfBlock (block);
		return CheckBlockCanFillInBoardWithIndex (block, topLeftIndex);
	}

	public bool CheckBlockCanFillInBoardWithIndex(GameObject block, Vector2 topLeftIndex){
		if (block == null) {
			return false;
		}
		Block blockObj = block.GetComponent<Block>();

		if (blockObj == null) {
			Debug.Log ("blockObj null");
		}
		int i = (int)topLeftIndex.x;
		int j = (int)topLeftIndex.y;

		// Same bounding-box test as the int version, but here the filled cells are the non-null
		// entries of the block's GameObject matrix.
		if (i >= 0 && i < matrixFill.GetLength (0) && j >= 0 && j < matrixFill.GetLength(1) && i+ blockObj.matrix.GetLength(0)-1 < matrixFill.GetLength (0) && j+blockObj.matrix.GetLength(1)-1 < matrixFill.GetLength(1)) {
			bool canFillIn = true;

			for(i = 0; i < blockObj.matrix.GetLength(0); i++){
				for(j = 0; j < blockObj.matrix.GetLength(1); j++){
					GameObject obj = blockObj.matrix[i,j];
					if(obj){
						int ii = (int)topLeftIndex.x + i;
						int jj = (int)topLeftIndex.y + j;
						if(!CheckTileIsEmpty(ii, jj)){
							canFillIn = false;
							break;
						}
					}
				}
			}

			return canFillIn;
		}
		return false;
	}


	/// <summary>
	/// Returns 0 and changes nothing when the block doesn't fit. Otherwise it returns the block's
	/// own points plus the line and bomb points, and the block's tile objects themselves become the
	/// board's fill tiles.
	/// </summary>
	public int SetSelectedBlock(GameObject block){
		int pointsScored = 0;
		bool result = CheckBlockCanFillInBoard (block);
		if (result) {
			ClearHighlightedTiles ();
			Block blockObj = block.GetComponent<Block>();
			pointsScored += blockObj.getPointScored();

			Vector2 topLeftIndex = GetTopLeftIndexOfBlock (block);

			for(int i = 0; i < blockObj.matrix.GetLength(0); i++){
				for(int j = 0; j < blockObj.matrix.GetLength(1); j++){
					var obj = blockObj.matrix[i,j];
					if(obj){
						var ii = (int)topLeftIndex.x + i;
						var jj = (int)topLeftIndex.y + j;
						SetTileSelected(obj, ii, jj);
					}
				}
			}

			// Lines are cleared and their cells nulled before a bomb site is picked below, so a
			// tile being removed can't receive the bomb.
			pointsScored += CheckFillRowsAndColumns (block);

			NotificationCenter.DefaultCenter.PostNotification(this, "DecreaseBombCount");
			if(gameMode == GameController.GameMode.Bomb){
				bombGenerateCount++;
				// Every fifth placement plants a bomb. If no filled tile is free of a bomb, none
				// is planted, but the counter still restarts.
				if(bombGenerateCount == 5){
					bombGenerateCount = 0;
					var tile = RandomOneFilledTile();
					if(tile){
						tile.GetComponent<Tile>().SetHaveBomb();
					}
				}
			}
		}
		return pointsScored;
	}

	/// <summary>
	/// The first pass proves that a filled tile without a bomb exists. That is what lets the random
	/// retry loop, which rejects empty and bomb cells, finish. With no candidate it returns null.
	/// </summary>
	public GameObject RandomOneFilledTile(){
		int i = 0, j = 0;
		GameObject tile = null;
		bool haveCandidate = false;
		foreach(GameObject filled in matrixFill){
			if(filled != null && !filled.GetComponent<Tile>().isHaveBomb){
				haveCandidate = true;
			}
		}
		if(!haveCandidate){
			return null;
		}
		do{
			i = Random.Range(0, matrixFill.GetLength(0));
			j = Random.Range (0, matrixFill.GetLength(1));
			tile = matrixFill[i,j];
			if(tile != null){
				Tile tileScript = tile.GetComponent<Tile>();
				if(tileScript.isHaveBomb){
					tile = null;
				}
			}
		}while(tile == null);
		return tile;
	}

	/// <summary>
	/// Returns the first listed block that fits with any cell as its top-left anchor; null means no
	/// remaining block can be placed.
	/// </summary>
	public GameObject CheckGameOver(){
		var blockList = GameController.sharedGameController
			.blockList.GetComponent<BlockList> ().listBlocks;
		foreach(GameObject block in blockList){
			if(block){
				for(int i = 0; i < matrixFill.GetLength(0); i++){
					for(int j = 0; j < matrixFill.GetLength(1); j++){
						var topLeftIndex = new Vector2(i, j);
						if(CheckBlockCanFillInBoardWithIndex(block, topLeftIndex)){
							return block;
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Checks only the lines the block spans: lines of fixed first index from topLeftIndex.x, then
	/// lines of fixed second index from topLeftIndex.y. Full lines shrink away and are emptied. The
	/// result is the line score plus 10 for each point of bombCount on the cleared tiles.
	/// </summary>
	public int CheckFillRowsAndColumns(GameObject block){
		Block blockObj = block.GetComponent<Block>();
		Vector2 topLeftIndex = GetTopLeftIndexOfBlock (block);

		// calculate point
		int numLines = 0;
		int points = 0;
		int bombScored = 0;
		ArrayList removedTiles = new ArrayList();

		for(int i = 0; i < blockObj.matrix.GetLength(0); i++){
			bool lineFilled = true;
			int ii = (int)topLeftIndex.x + i;

			for(int j = 0; j < matrixFill.GetLength(1); j++){
				if(CheckTileIsEmpty(ii, j)){
					lineFilled = false;
					break;
				}
			}

			// Cells are recorded in removedTiles rather than nulled here, so the crossing-line
			// checks below still see this line's cells as filled.
			if(lineFilled){
				numLines++;
				int jBackup = (int)topLeftIndex.y;
				// remove tile
				for(int j = 0; j < matrixFill.GetLength(1); j++){
					var tile = matrixFill[ii, j];
					// Shrink time grows with distance d from the anchor as (d + 1) * 0.5 / 12,
					// from about 0.04 s beside it to 0.5 s eleven cells away, so the line
					// collapses outward.
					float currentHeight;
					if(j >= jBackup){
						currentHeight = j - jBackup;
					}else{
						currentHeight = jBackup - j;
					}
					Hashtable param = new Hashtable();
					param.Add("i", ii);
					param.Add("j", j);
					param.Add("Tile", tile);

					bombScored += tile.GetComponent<Tile>().bombCount;
					tile.GetComponent<Tile>().SetRemoved();
					iTween.ScaleTo(tile, iTween.Hash("scale", Vector3.zero, "time", (currentHeight+1)*0.5f/matrixFill.GetLength(1),
						"onComplete", "TileScaleToComplete", "onCompleteParams", param, "onCompleteTarget", this.gameObject , "easeType", iTween.EaseType.easeInOutBounce));
					Vector2 v = new Vector2(ii, j);
					removedTiles.Add(v);
				}
			}
		}

		for(int j = 0; j < blockObj.matrix.GetLength(1); j++){
			bool lineFilled = true;
			int jj = (int)topLeftIndex.y + j;

			for(int i = 0; i < matrixFill.GetLength(0); i++){
				if(CheckTileIsEmpty(i, jj)){
					lineFilled = false;
					break;
				}
			}

			if(lineFilled){
				numLines++; 
				// remove tile
				int iBackup = (int)topLeftIndex.x;
				for(int i = 0; i < matrixFill.GetLength(0); i++){
					var tile = matrixFill[i, jj];
					float currentHeight;
					if(i >= iBackup){
						currentHeight = i - iBackup;
					}else{
						currentHeight = iBackup - i;
					}
					Hashtable param = new Hashtable();
					param.Add("i", i);
					param.Add("j", jj);
					param.Add("Tile", tile);

					bombScored += tile.GetComponent<Tile>().bombCount;
					tile.GetComponent<Tile>().SetRemoved();

					iTween.ScaleTo(tile, iTween.Hash("scale", Vector3.zero, "time", (currentHeight+1)*0.5f/matrixFill.GetLength(0), "onComplete", "TileScaleToComplete",
						"onCompleteParams", param, "onCompleteTarget", this.gameObject, "easeType", iTween.EaseType.easeInOutBounce));

					// Parallel lines share no cell, so nulling at once can't change the remaining
					// checks in this loop.
					matrixFill[i, jj] = null;
				}
			}
		}

		// remove tile ojb
		foreach(Vector2 item in removedTiles){
			matrixFill[(int)item.x, (int)item.y] = null;
		}

		// Clearing 1, 2, 3, 4 or 5 lines at once gives 10, 30, 60, 100 or 150 points, and six or
		// more give 210. Example: two lines with cleared bombCounts totalling 4 score 30 + 40 =
		// 70.
		switch (numLines) {
		case 0:
			points = 0;
			break;
		case 1:
			points = 10;
			break;
		case 2:
			points = 30;
			break;
		case 3:
			points = 60;
			break;
		case 4:
			points = 100;
			break;
		case 5:
			points = 150;
			break;
		default:
			points = 210;
			break;
		}
		
		points += bombScored * 10;
		PlayFillLineSoundWithNumLines (numLines);
		return points;
	}

	/// <summary>
	/// One line uses the level-1 clip arrays, two lines level 2, three or more level 3; a random
	/// clip from each of the pair plays at the same time.
	/// </summary>
	private void PlayFillLineSoundWithNumLines(int numLines){
		if (numLines == 0) {
			return;
		}
		AudioClip[] audioArr1 = null;
		AudioClip[] audioArr2 = null;
		switch (numLines) {
		case 0:
			break;
		case 1:
			audioArr1 = AudioManager.Instance().collapseLevel1_1;
			audioArr2 = AudioManager.Instance().collapseLevel1_2;
			break;
		case 2:
			audioArr1 = AudioManager.Instance().collapseLevel2_1;
			audioArr2 = AudioManager.Instance().collapseLevel2_2;
			break;
		default:
			audioArr1 = AudioManager.Instance().collapseLevel3_1;
			audioArr2 = AudioManager.Instance().collapseLevel3_2;
			break;
		}

		int i1 = Random.Range (0, audioArr1.Length);
		int i2 = Random.Range (0, audioArr2.Length);
		AudioClip audio1 = audioArr1 [i1];
		AudioClip audio2 = audioArr2 [i2];
		audioSourceFill1.PlayOneShot (audio1);
		audioSourceFill2.PlayOneShot (audio2);
	}

	/// <summary>
	/// iTween calls this through onComplete once a cleared tile has shrunk to zero.
	/// </summary>
	private void TileScaleToComplete(Hashtable param){
		Destroy ((GameObject)param ["Tile"]);
	}

	/// <summary>
	/// Tints the background tiles under the block's filled cells with a lighter shade of the
	/// block's colour and records them; cells off the board are skipped.
	/// </summary>
	public void HighlightForSelectedBlock(GameObject block){
		Vector2 topLeftIndex = GetTopLeftIndexOfBlock (block);
		Block blockObj = block.GetComponent<Block> ();
		Color lighterColor = Utilities.getLighterColor (blockObj.color);
		highlightedTiles.Clear ();

		for (int i = 0; i < blockObj.matrix.GetLength(0); i++) {
			for(int j = 0; j < blockObj.matrix.GetLength(1); j++){
				if (blockObj.matrix[i, j] != null) {
					int ii = (int)topLeftIndex.x + i;
					int jj = (int)topLeftIndex.y + j;

					if (ii >= 0 && ii < matrix.GetLength (0) && jj >= 0 && jj < matrix.GetLength (1)) {
						var tile = matrix [ii, jj];
						tile.GetComponent<SpriteRenderer> ().color = lighterColor;
						highlightedTiles.Add (tile);
					}
				}
			}
		}
	}

	public void ClearHighlightedTiles(){
		foreach (GameObject tile in highlightedTiles) {
			tile.GetComponent<SpriteRenderer> ().color = ThemeModeController.currentSkin.GetBgrColor ();
		}
		highlightedTiles.Clear ();
	}

	/// <summary>
	/// Hides the bomb canvas that holds the countdown texts, then shakes the board for 1.5 s before
	/// the game ends through GameOverByBombExplode.
	/// </summary>
	public void Explode(){
		AudioManager.PlaySound (AudioManager.Instance ().bombExploded);
		GameController.sharedGameController.bombCanvas.gameObject.SetActive (false);
		iTween.ShakePosition (this.gameObject, iTween.Hash ("amount", new Vector3 (1, 1), "time", 1.5f, "onComplete", "GameOverByBombExplode", "onCompleteTarget", this.gameObject));
	}

	public void GameOverByBombExplode(){
		GameController.sharedGameController.GameOver (true);
	}

	// Update is called once per frame
	void Update () {
	}
}
