/*
 * Builds the game's object graph in code: prefabs registered in Resources, objects that outlive
 * scene loads, and the two scene builders. Small helpers create named objects, text and sized
 * rects. Canvas gives each canvas prefab a Canvas component plus PanelBgr and PanelMain children.
 * Prefabs stores blank sprites per skin and the linked tile and block prefabs, then the canvas,
 * bomb and text prefabs. Persistent creates the audio, services and ads objects. Prefabs must run
 * before GameScene, which loads the block and tile prefabs back from Resources.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// A null parent leaves the object at the root; assigning transform.parent keeps its world
	/// position, which is the origin for a new object.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null) {
		var go = new GameObject (name);
		if (parent) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	static T Add<T> (string name, GameObject parent) where T : Component, new() {
		return Obj (name, parent).AddComponent<T> ();
	}

	/// <summary>
	/// The object takes the last path segment as its name ("Prefab/Tile" gives "Tile"; "Bomb 1" has
	/// no slash and keeps its whole name) and is stored under the full path.
	/// </summary>
	static GameObject Prefab (string path) {
		var go = new GameObject (path.Substring (path.LastIndexOf ('/') + 1));
		Resources.Add (path, go);
		return go;
	}

	/// <summary>
	/// A sprite that carries only a name, assigned wherever art would go.
	/// </summary>
	static Sprite Blank (string name) {
		var sprite = new Sprite ();
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// Width is 80% of the screen and the object sits at the screen centre: on 720 by 1280 that is
	/// 576 wide at (360, 640).
	/// </summary>
	static RectTransform Rect (GameObject go, float height) {
		var rect = go.AddComponent<RectTransform> ();
		rect.rect = new Rect (0, 0, Screen.width * 0.8f, height);
		go.transform.position = new Vector3 (Screen.width / 2f, Screen.height / 2f);
		return rect;
	}

	static Text TextObj (GameObject go, string text) {
		Rect (go, 60);
		Text component = go.AddComponent<Text> ();
		component.text = text;
		return component;
	}

	/// <summary>
	/// T is added before panelBgr and panelMain are assigned, so an Awake that runs inside
	/// AddComponent sees both unset.
	/// </summary>
	static T Canvas<T> (GameObject root) where T : CanvasGame, new() {
		root.AddComponent<Canvas> ();
		T canvas = root.AddComponent<T> ();
		canvas.panelBgr = Add<Image> ("PanelBgr", root).gameObject;
		canvas.panelMain = Obj ("PanelMain", root);
		Rect (canvas.panelMain, 800);
		return canvas;
	}

	public static void Prefabs () {
		// Two blank sprites per skin, stored under "Skin Shape/" plus the block and background
		// names.
		foreach (SkinData skin in ThemeModeController.skins) {
			Resources.Add ("Skin Shape/" + skin.blockName, Blank (skin.blockName));
			Resources.Add ("Skin Shape/" + skin.bgrName, Blank (skin.bgrName));
		}
		GameObject tile = Prefab ("Prefab/Tile");
		tile.AddComponent<SpriteRenderer> ();
		tile.AddComponent<Tile> ();
		GameObject block = Prefab ("Prefab/Block");
		block.AddComponent<BoxCollider> ();
		// The block prefab holds a reference to the tile prefab.
		block.AddComponent<Block> ().tilePrefab = tile;

		Canvas<CanvasNewGame> (Prefab ("Prefab/CanvasNewGame"));
		Canvas<CanvasBuyMagicHat> (Prefab ("Prefab/CanvasBuyMagicHat"));

		CanvasPause pause = Canvas<CanvasPause> (Prefab ("Prefab/CanvasPause"));
		pause.spriteSoundOn = Blank ("SoundOn");
		pause.spriteSoundOff = Blank ("SoundOff");
		pause.spriteThemeDay = Blank ("ThemeDay");
		pause.spriteThemeNight = Blank ("ThemeNight");
		pause.buttonToogleTheme = Add<Button> ("ButtonToogleTheme", pause.panelMain);
		pause.imgButtonToogleTheme = pause.buttonToogleTheme.gameObject.AddComponent<Image> ();
		pause.buttonToogleSound = Add<Button> ("ButtonToogleSound", pause.panelMain);
		pause.imgButtonToogleSound = pause.buttonToogleSound.gameObject.AddComponent<Image> ();

		CanvasGameOver gameOver = Canvas<CanvasGameOver> (Prefab ("Prefab/CanvasGameOver"));
		// Game over starts with its points panel hidden; the message panel is a separate child
		// that stays visible.
		gameOver.panelMain.SetActive (false);
		gameOver.panelMessage = Obj ("PanelMessage", gameOver.gameObject);
		Rect (gameOver.panelMessage, 400);
		gameOver.mainImage = gameOver.panelMessage.AddComponent<Image> ();
		gameOver.textMessage = TextObj (Obj ("TextMessage", gameOver.panelMessage), "NO MORE MOVES");
		gameOver.spriteBombExploded = Blank ("BombExploded");
		gameOver.haloEffect = Obj ("HaloEffect", gameOver.panelMain);
		gameOver.textFinalPoints = TextObj (Obj ("TextFinalPoints", gameOver.panelMain), "0");

		CanvasMagicHatTutorial tutorial = Canvas<CanvasMagicHatTutorial> (Prefab ("Prefab/CanvasMagicHatTutorial"));
		tutorial.textPage = TextObj (Obj ("TextPage", tutorial.panelMain), "1/2");
		tutorial.textContent1 = TextObj (Obj ("TextContent1", tutorial.panelMain), "Drop a block on the magic hat to turn it into one square.");
		tutorial.textContent2 = TextObj (Obj ("TextContent2", tutorial.panelMain), "Every 1000 points brings a new magic hat.");
		// The tutorial opens on page 1/2 with the second text hidden.
		tutorial.textContent2.gameObject.SetActive (false);

		GameObject selectSkin = Prefab ("Prefab/CanvasSelectSkin");
		selectSkin.AddComponent<Canvas> ();
		CanvasSelectSkin canvasSelectSkin = selectSkin.AddComponent<CanvasSelectSkin> ();
		canvasSelectSkin.mainPanel = Add<Image> ("MainPanel", selectSkin).gameObject;
		// One button per skin, ButtonSkin0 to ButtonSkin2 for the three skins, each with an Image
		// and a child Image named Shape.
		canvasSelectSkin.buttons = ThemeModeController.skins.Select ((skin, i) => {
			Button button = Add<Button> ("ButtonSkin" + i, canvasSelectSkin.mainPanel);
			button.gameObject.AddComponent<Image> ();
			Add<Image> ("Shape", button.gameObject);
			return button;
		}).ToArray ();

		GameObject bomb = Prefab ("Bomb 1");
		Add<SpriteRenderer> ("Bomb", bomb).sprite = Blank ("Bomb");
		// The warning child starts inactive under the bomb prefab.
		GameObject warning = Obj ("BombWarning", bomb);
		warning.SetActive (false);
		Animator animator = warning.AddComponent<Animator> ();
		animator.eventParameter = "isExploded";
		animator.eventFunction = "didExploded";
		animator.clipLength = 1;
		warning.AddComponent<BombWarning> ();
		TextObj (Prefab ("TextBombCount"), "9");
	}

	public static void Persistent () {
		GameObject audio = Obj ("AudioManager");
		AudioSource source = audio.AddComponent<AudioSource> ();
		source.playOnAwake = false;
		AudioManager audioManager = audio.AddComponent<AudioManager> ();
		audioManager.audioSource = source;
		// Every public AudioManager field of type AudioClip gets a blank clip named after the
		// field, and each AudioClip[] field gets a one-element array of it. Fields of other types
		// are left alone.
		foreach (var field in typeof (AudioManager).GetFields ()) {
			var clip = new AudioClip ();
			clip.name = field.Name;
			if (field.FieldType == typeof (AudioClip)) {
				field.SetValue (audioManager, clip);
			} else if (field.FieldType == typeof (AudioClip[])) {
				field.SetValue (audioManager, new AudioClip[] { clip });
			}
		}
		Obj ("GlobalServices").AddComponent<GlobalServices> ();
		// Only the Admob object is marked here to survive loads; GlobalServices marks itself in
		// its own Awake.
		Object.DontDestroyOnLoad (Add<GoogleMobileAdsDemoScript> ("Admob", null));
	}

	static void MainCamera () {
		GameObject camera = Obj ("Main Camera");
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ();
		camera.AddComponent<ThemeModeController> ();
	}

	public static void MainMenuScene () {
		MainCamera ();
		Canvas<CanvasMainMenu> (Obj ("CanvasMainMenu"));
		GameObject button = Obj ("ButtonAudioSource");
		AudioSource source = button.AddComponent<AudioSource> ();
		source.clip = new AudioClip ();
		source.clip.name = "buttonClicked";
		// The menu's click sound source gets a blank clip named buttonClicked.
		button.AddComponent<ButtonAudioSource> ().audioSource = source;
	}

	public static void GameScene () {
		MainCamera ();
		BlockList blockList = Obj ("BlockList").AddComponent<BlockList> ();
		blockList.blockPrefab = (GameObject)Resources.Load ("Prefab/Block");
		blockList.tilePrefab = (GameObject)Resources.Load ("Prefab/Tile");
		Board board = Obj ("Board").AddComponent<Board> ();
		board.tilePrefab = blockList.tilePrefab;
		board.testTile = Obj ("TestTile");
		Canvas mainCanvas = Obj ("MainCanvas").AddComponent<Canvas> ();
		GameObject main = mainCanvas.gameObject;

		GameController game = Obj ("GameController").AddComponent<GameController> ();
		game.board = board.gameObject;
		game.blockList = blockList.gameObject;
		game.blockPrefab = blockList.blockPrefab;
		game.mainCanvas = mainCanvas;
		game.bombCanvas = Obj ("BombCanvas").AddComponent<Canvas> ();
		game.menuPanel = Add<AspectRatioFitter> ("PanelMenu", main).gameObject;
		// The magic hat is a root object; its bounds, position, wand parent and particle objects
		// are its children, so they move with it.
		game.magicHat = Add<SpriteRenderer> ("MagicHat", null).gameObject;
		game.magicHat.GetComponent<SpriteRenderer> ().sprite = Blank ("MagicHat");
		game.hatBounds = Add<BoxCollider2D> ("HatBounds", game.magicHat).gameObject;
		game.hatPosition = Obj ("HatPosition", game.magicHat);
		game.magicWandParent = Obj ("MagicWandParent", game.magicHat);
		game.particleMagicHatApply = Add<ParticleSystem> ("ParticleMagicHatApply", game.magicHat).gameObject;
		game.panelNumHatAdd = Obj ("PanelNumHatAdd", main);
		// The hat bonus panel and the points-added text start hidden.
		game.panelNumHatAdd.SetActive (false);
		game.textNumHatAdd = TextObj (Obj ("TextNumHatAdd", game.panelNumHatAdd), "+1");
		game.textNumMagicHat = TextObj (Obj ("TextNumMagicHat", main), "");
		game.textPointsAdd = TextObj (Obj ("TextPointsAdd", main), "");
		game.textPointsAdd.gameObject.SetActive (false);
		game.textPointsScored = TextObj (Obj ("TextPointsScored", main), "0");
		game.textBestScore = TextObj (Obj ("TextBestScore", main), "");
	}
}
