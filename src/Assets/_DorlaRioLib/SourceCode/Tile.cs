/*
 * Lets a board tile carry a bomb that counts down. SetHaveBomb hides the tile sprite, adds a bomb
 * child and a counter text on the game's bomb canvas, and subscribes to DecreaseBombCount, which
 * Board posts after each placement. SetRemoved and OnDestroy stop that countdown once the tile is
 * cleared or destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tile : MonoBehaviour {

	public Color color;
	public bool isSelected;
	public bool isHaveBomb;
	public int bombCount;
	private bool isRemoved;
	Text textBomb;
	GameObject bombObject;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetHaveBomb(){
		isHaveBomb = true;
		bombCount = 9;
		GetComponent<SpriteRenderer> ().enabled = false;

		GameObject bombPrefab = Resources.Load<GameObject> ("Bomb 1");
		bombObject = GameObject.Instantiate (bombPrefab);
		var bomb = bombObject.transform.Find ("Bomb").gameObject;
		// The ratio of the bomb sprite's height to this tile's height, applied as the bomb's scale
		// after parenting.
		var scaleFactor = bomb.GetComponent<Renderer> ().bounds.size.y/GetComponent<Renderer>().bounds.size.y;
		bombObject.transform.parent = this.transform;
		bombObject.transform.localScale = Vector3.one*scaleFactor;
		bombObject.transform.localPosition = new Vector3(0f, 0f);
		var textBombPrefab = Resources.Load<Text>("TextBombCount");
		textBomb = GameObject.Instantiate(textBombPrefab);

		textBomb.gameObject.transform.parent = GameController.sharedGameController.bombCanvas.transform;
		textBomb.gameObject.transform.localScale = Vector3.one;
		textBomb.gameObject.transform.position = Camera.main.WorldToScreenPoint (bombObject.transform.position);

		AudioManager.PlaySound (AudioManager.Instance ().bombOpen);
		iTween.RotateTo (bombObject, new Vector3 (0f, 0f), 2f);
		iTween.RotateTo (textBomb.gameObject, new Vector3 (0f, 0f), 2f);

		NotificationCenter.DefaultCenter.AddObserver (this, "DecreaseBombCount");
	}

	/// <summary>
	/// Marks the tile cleared so later notifications no longer count it down.
	/// </summary>
	public void SetRemoved(){
		isRemoved = true;
		if (isHaveBomb && textBomb) {
			Destroy(textBomb);
			textBomb = null;
		}
	}

	/// <summary>
	/// At 3 the counter turns red and the warning child appears. At 0 the game state becomes
	/// GameOver and the warning's animator plays the explosion.
	/// </summary>
	public void DecreaseBombCount(){
		if (isRemoved) {
			return;
		}
		bombCount--;
		textBomb.text = bombCount.ToString ();
		if (bombCount == 3) {
			textBomb.color = Color.red;
			var warningObject = bombObject.transform.Find ("BombWarning").gameObject;
			warningObject.SetActive (true);
		}else if(bombCount == 0){
			GameController.sharedGameController.gameState = GameController.GameState.GameOver;
			var warningObject = bombObject.transform.Find ("BombWarning").gameObject;
			warningObject.GetComponent<Animator>().SetBool("isExploded", true);
			Destroy(textBomb);
			textBomb = null;
		}
	}

	void OnDestroy(){
		if (isHaveBomb) {
			if (NotificationCenter.DefaultCenter) {
				NotificationCenter.DefaultCenter.RemoveObserver (this, "DecreaseBombCount");
			}
			if (textBomb) {
				Destroy (textBomb);
			}
		}
	}
}
