/*
 * Game-over popup that drops in a message panel before the score panel. Start replaces the base
 * slide-in with its own sequence. The message drops with a bounce and fades after a 1.5 s delay.
 * DidShowPanelMessage then swaps in panelMain and slides it down. Finally DidShowPanelMain counts
 * up the score and may show an interstitial ad. Setting isBombExplode before Start switches the
 * image and the message to the bomb version.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasGameOver : CanvasGame {
	public UnityEngine.UI.Image mainImage;
	public GameObject panelMessage;
	public GameObject haloEffect;
	public Text textFinalPoints;
	public Text textMessage;
	public Sprite spriteBombExploded;

	// bomb exploded
	public bool isBombExplode;

	public GameObject panelLeftHand;
	public GameObject panelRightHand;
	ParticleSystem par1;
	ParticleSystem par2;

	// Use this for initialization
	public override void Start () {
		GlobalServices.googleAnalytics.LogScreen ("Game Over");
		AudioManager.PlaySound (AudioManager.Instance ().outOfMove);
		if (isBombExplode) {
			mainImage.sprite = spriteBombExploded;

			textMessage.text = "BOMB EXPLODED";
		}
		var mainPos = panelMessage.transform.position;
		var distanceToTop = Screen.height / 2f + panelMessage.GetComponent<RectTransform> ().rect.height / 2f;
		mainPos += new Vector3 (0f, distanceToTop, 0f);
		panelMessage.transform.position = mainPos;
		iTween.MoveBy (panelMessage, iTween.Hash("amount", new Vector3(0f, -distanceToTop), "time", 0.5f, 
											"easeType", iTween.EaseType.easeInOutBounce));

		iTween.FadeTo (panelMessage, iTween.Hash ("alpha", 100f, "delay", 1.5f, "time", 0.5f, "onComplete", "DidShowPanelMessage", 
			"onCompleteTarget", this.gameObject));
	}

	void Awake(){
	}

	/// <summary>
	/// Calls the controller directly, without hiding the popup.
	/// </summary>
	public void CheckTest(){
		GameController.sharedGameController.CheckGameOver();
	}

	public void RestartTest(){
		GameController.sharedGameController.RestartGame ();
	}

	void DidShowPanelMessage(){
		panelMessage.gameObject.SetActive (false);
		panelMain.gameObject.SetActive (true);
		StartCoroutine (Utilities.CoroutineRotateForever (haloEffect));
		ShowPanelMain ();
	}

	public override void DidShowPanelMain(){
		AudioManager.PlaySound (AudioManager.Instance ().gameOver);
		// Counts the text up from 0 to the controller's pointsScored over 0.5 s.
		StartCoroutine (Utilities.CoroutineIncreasePoint (textFinalPoints, 0.5f, 0, GameController.sharedGameController.pointsScored));
		GameData gameData = GameData.getSharedGamedata ();
		if (gameData.isAdmobEnable) {
			var admob = GameObject.Find ("Admob");
			var admobScript = admob.GetComponent<GoogleMobileAdsDemoScript> ();
			admobScript.ShowInterstitial();
		}
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Hiding destroys this canvas once the fade ends, while the restart happens at once.
	/// </summary>
	public void RestartGame(){
		GlobalServices.googleAnalytics.LogEvent ("Game Over", "Click", "Restart", 0);
		HidePanelMain ();
		GameController.sharedGameController.RestartGame ();
	}

	public void BackToHome(){
		GlobalServices.googleAnalytics.LogEvent ("Game Over", "Click", "Back To Home", 0);
		HidePanelMain ();
		Application.LoadLevel ("MainMenuScene");
	}

	public override void HidePanelMain(){
		base.HidePanelMain ();
	}
}
