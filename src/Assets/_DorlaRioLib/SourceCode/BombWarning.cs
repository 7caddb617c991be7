using UnityEngine;

public class BombWarning : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Forwards to Explode on the board held by GameController.
	/// </summary>
	public void didExploded(){
		GameController.sharedGameController.board.GetComponent<Board> ().Explode ();
	}
}
