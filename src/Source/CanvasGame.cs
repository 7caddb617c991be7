/*
 * Base for popup canvases: the main panel drops in from above, and the canvas destroys itself when
 * hidden. Subclasses override the Did* methods that iTween calls as each tween ends.
 */
using UnityEngine;

public class CanvasGame : MonoBehaviour {

	public GameObject panelBgr;
	public GameObject panelMain;

	public virtual void Start () {
		ShowPanelMain ();
	}

	void Update () {
	}

	public virtual void ShowPanelMain(){
		var mainPos = panelMain.transform.position;
		// Half the screen plus half the panel places it just above the top edge before it slides
		// back down over 0.5 s.
		var distanceToTop = Screen.height / 2f + panelMain.GetComponent<RectTransform> ().rect.height / 2f;
		mainPos += new Vector3 (0f, distanceToTop, 0f);
		panelMain.transform.position = mainPos;
		iTween.MoveBy (panelMain, iTween.Hash("amount", new Vector3(0f, -distanceToTop), "time", 0.5f, 
			"onComplete", "DidShowPanelMain", "onCompleteTarget", this.gameObject));
	}

	public virtual void DidShowPanelMain(){
	}

	public virtual void HidePanelMain(){
		var distanceToTop = Screen.height / 2f + panelMain.GetComponent<RectTransform> ().rect.height / 2f;
		iTween.MoveBy (panelMain, iTween.Hash("amount", new Vector3(0f, distanceToTop), "time", 2f));
		// Destruction follows the 0.2 s fade, not the 2 s slide.
		iTween.FadeTo (panelBgr, iTween.Hash ("alpha", 0, "time", 0.2f, "onComplete", "DidHidePanelMain", 
			"onCompleteTarget", this.gameObject));

	}

	public virtual void DidHidePanelMain(){
		Destroy (this.gameObject);
	}
}
