using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	public enum GameState {
		Playing, Pause, GameOver
	}

	public enum GameMode {
		None, Classic, Bomb
	}

	private GameData gameData;

	public static GameMode gameMode = GameMode.Bomb;
	public GameState gameState;

	public static GameController sharedGameController;

	private Bounds cameraBounds;
	public static float ratioAdmob = 0.1f; 
	private float admobHeight;

	public static float ratioBlockList = 0.20f;
	public static float ratioPanelMenu = 0.18f;

	public GameObject board;
	public GameObject blockList;
	public GameObject blockPrefab;
	public GameObject menuPanel;
	public GameObject magicHat;
	public GameObject hatBounds;
	public GameObject hatPosition;
	public GameObject magicWandParent;
	public GameObject particleMagicHatApply;
	public GameObject panelNumHatAdd;

	public Text textNumHatAdd;
	public Text textNumMagicHat;
	public Text textPointsAdd;
	public Text textPointsScored;
	public Text textBestScore;

	public Canvas mainCanvas;
	public Canvas bombCanvas;

	public GameObject canvasGameOver;

	public int pointsScored = 0;
	private int lastPointsScored;
	private float pointsAnimDuration = 0;

	private int currentNumHatAdded = 0;

	private GameObject gameObjectToDrag;
	private bool draggingMode = false;
	private Vector3 offset;
	private Vector3 v3Target;
	private Vector3 touchWorldPos;
	private Vector3 dragObjectOriginal;
	private Vector3 localScaleOriginal;
	private Vector3 localPosOriginal;
	private Vector3 dragToPoint;
	private Vector3 deltaVector = new Vector3(0, 1, 0);

	private float hintTime = 0;
	private GameObject blockHint;
	private Vector3 blockHintScale = new Vector3 (0, 0, 0);
	private bool isShowHint = false;

	// Use this for initialization
	void Start () {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogScreen("Game");
		#endif
		gameData = GameData.getSharedGamedata ();
		gameState = GameState.Playing;
		sharedGameController = this;

		UpdateBestScoreText ();
		UpdateNumMagicHatText ();

		cameraBounds = Utilities.OrthographicBounds ();
		float cameraWidth = cameraBounds.size.x;
		float w = cameraWidth / 2.0f;

		float cameraHeight = cameraBounds.size.y;
		float h = cameraHeight / 2.0f;

		admobHeight = cameraBounds.size.y * ratioAdmob;

		float blockListHeight = cameraHeight * ratioBlockList;
		blockList.GetComponent<BlockList> ().blockListHeight = blockListHeight;

		Vector3 blockListPos = blockList.transform.position;
		blockListPos.y = admobHeight + blockListHeight / 2.0f - h;
		blockList.transform.position = blockListPos;

		AspectRatioFitter aspectRatioFitter = menuPanel.GetComponent<AspectRatioFitter>();
		float panelMenuHeight = cameraHeight * ratioPanelMenu;
		aspectRatioFitter.aspectRatio = cameraWidth / panelMenuHeight;

		Vector3 magicHatPos = magicHat.transform.position;
		magicHatPos.x = -w + magicHat.GetComponent<SpriteRenderer> ().bounds.extents.x;
		magicHatPos.y = h - panelMenuHeight / 2.0f;
		magicHat.transform.position = magicHatPos;

		textNumMagicHat.transform.position = Camera.main.WorldToScreenPoint (hatPosition.transform.position);

		float boardHeight = cameraHeight * 0.95f - admobHeight - blockListHeight - panelMenuHeight;

		board.GetComponent<Board> ().gameMode = gameMode;
		board.GetComponent<Board> ().InitBoard (boardHeight);

		Vector3 boardPos = board.transform.position;
		boardPos.y = admobHeight + blockListHeight + boardHeight / 2.0f - h;
		board.transform.position = boardPos;

		blockList.GetComponent<BlockList> ().RandomBlocks ();
	}

	void Layout() {
		
	}

	public void ShowCanvasBuyMagicHat() {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogEvent("Game", "Click", "Magic Hat Menu", 0);
		#endif
		GameObject go = Resources.Load ("Prefab/CanvasBuyMagicHat") as GameObject;
		GameObject.Instantiate (go);
	}

	public void BuyMagicHat() {
		gameData.numMagicHat += 3;
		UpdateNumMagicHatText ();
	}

	public void RestartGame() {
		currentNumHatAdded = 0;
		pointsScored = 0;
		UpdateNumMagicHatText ();
		UpdatePointsScoredText ();
		UpdateBestScoreText ();

		bombCanvas.gameObject.SetActive (true);
		board.GetComponent<Board> ().Reset ();
		blockList.GetComponent<BlockList> ().Reset ();
		gameState = GameState.Playing;
	}

	public void PauseGame() {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogEvent("Game", "Click", "Pause", 0);
		#endif
		gameState = GameState.Pause;

		GameObject go = Resources.Load("Prefab/CanvasPause") as GameObject;
		GameObject.Instantiate (go);
	}

	private void UpdateNumMagicHatText() {
		textNumMagicHat.text = gameData.numMagicHat.ToString ();
	}

	private void UpdatePointsScoredText() {
		textPointsScored.text = pointsScored.ToString ();
	}

	private void UpdateBestScoreText() {
		if (gameMode == GameMode.Bomb) {
			textBestScore.text = gameData.bestScoredBomb.ToString ();
		} else {
			textBestScore.text = gameData.bestScored.ToString ();
		}
	}

	public void GameOver(bool bombExploded) {
		string leaderboardId = string.Empty ;
		if (gameMode == GameMode.Bomb) {
			if (pointsScored > gameData.bestScoredBomb) {
				gameData.bestScoredBomb = pointsScored;
			}
			leaderboardId = "YOUR_BOMB_LEADERBOARD_ID";
		} else {
			if (pointsScored > gameData.bestScored) {
				gameData.bestScored = pointsScored;
			}
			leaderboardId = "YOUR_CLASSIC_LEADERBOARD_ID";
		}
		if (Social.localUser.authenticated) {
			Social.ReportScore (pointsScored, leaderboardId, delegate(bool success) {
				if (success) {
					Debug.Log("Success");
				}
			});
		}
		gameState = GameState.GameOver;
		GameObject go = Resources.Load ("Prefab/CanvasGameOver") as GameObject;
		canvasGameOver = GameObject.Instantiate (go);
		if(gameMode == GameMode.Bomb && bombExploded) {
			canvasGameOver.GetComponent<CanvasGameOver> ().isBombExplode = true;
		}
	}

	public void ChangeToNextSkin() {
		ThemeModeController.ToNextSkin ();
		UpdateSkin ();
	}

	public void UpdateSkin() {
		board.GetComponent<Board> ().UpdateSkin ();
		blockList.GetComponent<BlockList> ().UpdateSkin ();
	}
	// Update is called once per frame
	void Update () {
		if(gameState == GameState.GameOver || gameState == GameState.Pause) {
			return;
		}
		if (!draggingMode && !isShowHint) {
			hintTime += Time.deltaTime;
			if (hintTime >= 10) {
				
				if (!blockHint) {
					blockHint = board.GetComponent<Board> ().CheckGameOver ();
				}
				if (blockHint) {
					blockHintScale = blockHint.transform.localScale;
					blockHint.GetComponent<Block> ().RunHintAnimation (blockHintScale);
				}
				isShowHint = true;
			}
		} 

		if(Input.touches.Length > 1) {
			return;
		}
		foreach (Touch touch in Input.touches) {
			switch (touch.phase) {
			case TouchPhase.Began: {
					Ray ray = Camera.main.ScreenPointToRay (touch.position);
					RaycastHit hit;

					if (Physics.Raycast (ray, out hit)) {
						gameObjectToDrag = hit.collider.gameObject;
						if (gameObjectToDrag.GetComponent<Block> ()) {
							hintTime = 0;

							if (blockHint && isShowHint) {
								blockHint.GetComponent<Block> ().StopRunHintAnimation (blockHintScale);
								isShowHint = false;
							}
							AudioManager.PlaySound (AudioManager.Instance ().fingerMove);
							localScaleOriginal = gameObjectToDrag.transform.localScale;
							localPosOriginal = gameObjectToDrag.GetComponent<Block> ().posInBlockList;

							dragObjectOriginal = gameObjectToDrag.transform.position;
							deltaVector = new Vector3 (0, Mathf.Max (gameObjectToDrag.GetComponent<Block> ().blockHeight * 0.5f, Board.tileHeight * 1.5f) + Board.tileHeight);
							dragToPoint = gameObjectToDrag.transform.position + deltaVector;
							iTween.ScaleTo (gameObjectToDrag, Vector3.one, 0.5f);
							iTween.MoveTo (gameObjectToDrag, dragToPoint, 0.5f);
							touchWorldPos = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y));
							offset = touchWorldPos - dragObjectOriginal;
							draggingMode = true;
						}
					}
					break;
				}
			case TouchPhase.Moved: {
					if (gameObjectToDrag && gameObjectToDrag.GetComponent<Block> () != null && draggingMode) {
						iTween.Stop (gameObjectToDrag);
						gameObjectToDrag.transform.localScale = Vector3.one;
						touchWorldPos = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y));
						v3Target = touchWorldPos - offset;
						gameObjectToDrag.transform.position = new Vector3 (v3Target.x, v3Target.y) + deltaVector;
						board.GetComponent<Board> ().CheckBlockIsValid (gameObjectToDrag, true);
						
						Bounds hatBoundingBox = hatBounds.GetComponent<BoxCollider2D> ().bounds;
						if (hatBoundingBox.Contains (gameObjectToDrag.transform.position)) {
							Debug.Log ("CONTAIN");
							Block blockScript = gameObjectToDrag.GetComponent<Block> ();
							float myWidth = blockScript.blockWidth * gameObjectToDrag.transform.localScale.x;
							float myHeight = blockScript.blockHeight * gameObjectToDrag.transform.localScale.y;
							float maxInSize = Mathf.Max (myWidth, myHeight);
							if (maxInSize > hatBoundingBox.size.x) {
								gameObjectToDrag.transform.localScale = hatBoundingBox.size.x * 0.8f / maxInSize * Vector3.one;
							}
							iTween.RotateTo (magicWandParent, new Vector3 (0, 0, 25), 0.5f);
						} else {
							gameObjectToDrag.transform.localScale = Vector3.one;
							iTween.RotateTo (magicWandParent, new Vector3 (0, 0, 0), 0.5f);
						}
					}
					break;
				}
			case TouchPhase.Ended: {
					if (gameObjectToDrag) {
						if (gameObjectToDrag.GetComponent<Block> () != null) {
							Bounds hatBoundingBox = hatBounds.GetComponent<BoxCollider2D> ().bounds;
							if (hatBoundingBox.Contains (gameObjectToDrag.transform.position)) {
								if (gameData.numMagicHat > 0) {
									AudioManager.PlaySound (AudioManager.Instance ().newMagicHat);

									gameData.numMagicHat--;
									if (gameData.numMagicHat < 0) {
										gameData.numMagicHat = 0;			
									}
									UpdateNumMagicHatText ();
									particleMagicHatApply.GetComponent<ParticleSystem> ().Play ();
									blockList.GetComponent<BlockList> ().ReplaceBlockWithSmallBlock (gameObjectToDrag);
								} else {
									gameObjectToDrag.transform.localScale = localScaleOriginal;
									iTween.MoveTo (gameObjectToDrag, localPosOriginal, 0.2f);
									ShowCanvasBuyMagicHat ();
								}
							} else {
								int blockScore = board.GetComponent<Board> ().SetSelectedBlock (gameObjectToDrag);
								if (blockScore == 0) {
									AudioManager.PlaySound (AudioManager.Instance ().returned);
									iTween.Stop (gameObjectToDrag);
									gameObjectToDrag.transform.localScale = localScaleOriginal;
									iTween.MoveTo (gameObjectToDrag, localPosOriginal, 0.5f);
								} else {
									AudioManager.PlaySound (AudioManager.Instance ().drop);
									lastPointsScored = pointsScored;
									pointsScored += blockScore;
									int xHat = pointsScored / 1000;
									if (xHat > 0 && xHat > currentNumHatAdded) {
										currentNumHatAdded = xHat;
										RunAnimationAddMagicHat();
									} 
									pointsAnimDuration = 0.5f;
									StartCoroutine (Utilities.CoroutineIncreasePoint (textPointsScored, pointsAnimDuration, lastPointsScored, pointsScored));

									textPointsAdd.text = "+" + blockScore;
									textPointsAdd.gameObject.SetActive (true);
									textPointsAdd.transform.position = Camera.main.WorldToScreenPoint (gameObjectToDrag.transform.position);

									iTween.MoveBy (textPointsAdd.gameObject, iTween.Hash ("amount", new Vector3 (0, 100, 0), "time", 1.0f, "easeType", iTween.EaseType.easeOutCubic));
									StartCoroutine (Utilities.CoroutineFadeOutText (textPointsAdd, 0.0f));
									iTween.MoveBy (textPointsAdd.gameObject, iTween.Hash ("amount", new Vector3 (0, -100, 0), "delay", 0.3f, "time", 0.4f, "easeType", iTween.EaseType.easeInCubic));
			
									blockList.GetComponent<BlockList> ().RemoveBlock (gameObjectToDrag);
								}
							}
							gameObjectToDrag = null;
							iTween.RotateTo (magicWandParent, new Vector3 (0, 0, 0), 0.5f);
							draggingMode = false;
						}

						if (gameState == GameState.Playing) {
							blockHint = board.GetComponent<Board> ().CheckGameOver ();
							if (!blockHint) {
								GameOver (false);
							}
						}
					}
					break;
				}
			default:
				break;
			}
		}
	}
		
	private void RunAnimationAddMagicHat() {
		panelNumHatAdd.gameObject.SetActive(true);
		Color textColor = textNumHatAdd.color;
		textColor.a = 1.0f;
		textNumHatAdd.color = textColor;

		panelNumHatAdd.transform.localScale = Vector3.one;
		Rect rectTextPointsScored = textPointsScored.GetComponent<RectTransform>().rect;
		Vector3 panelNumHatAddPos = textPointsScored.transform.position;
		panelNumHatAddPos.y += rectTextPointsScored.height * 0.6f;

		panelNumHatAdd.transform.position = panelNumHatAddPos;
		panelNumHatAdd.transform.localScale = Vector3.one * 0.5f;

		iTween.ScaleTo(panelNumHatAdd.gameObject,
			iTween.Hash("scale", Vector3.one, "time", 1.0f, "easeType", iTween.EaseType.easeOutBack));

		StartCoroutine(Utilities.CoroutineFadeOutText(textNumHatAdd, 1.0f));

		iTween.MoveTo(panelNumHatAdd.gameObject, iTween.Hash("position", Camera.main.WorldToScreenPoint(magicHat.transform.position), "delay",  0.9f, 
			"time", 0.7f, "onComplete", "DidRunAnimationAddMagicHat", "onCompleteTarget", this.gameObject));
		iTween.ScaleTo(panelNumHatAdd.gameObject,
			iTween.Hash("scale", new Vector3(0, 0, 0), "delay",  0.9f, 
				"time", 0.7f));
 	}

	private void DidRunAnimationAddMagicHat() {
		AudioManager.PlaySound (AudioManager.Instance ().newMagicHat);
		iTween.ScaleFrom(textNumMagicHat.gameObject,
			iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "delay",  0.0f, 
				"time", 1.5f, "easeType", iTween.EaseType.easeOutBack));
		panelNumHatAdd.gameObject.SetActive(false);

		gameData.numMagicHat++;
		UpdateNumMagicHatText();
		particleMagicHatApply.GetComponent<ParticleSystem> ().Play ();
	}

	public void CheckGameOver() {
		blockHint = board.GetComponent<Board> ().CheckGameOver ();
	}

	void OnApplicationQuit() {
		SaveLoad.SaveGame ();
	}

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			SaveLoad.SaveGame ();
		} else {
			if (draggingMode) {
				iTween.Stop (gameObjectToDrag);
				gameObjectToDrag.transform.localScale = localScaleOriginal;
				gameObjectToDrag.transform.position = localPosOriginal;
				draggingMode = false;
			}
		}
	}

	void OnDestroy() {
		sharedGameController = null;	
	}
}
