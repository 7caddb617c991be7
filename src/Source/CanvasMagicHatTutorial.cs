/*
 * Two-page tutorial popup: the first Next shows the second page, and any later Next hides and
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasMagicHatTutorial : CanvasGame {
	public Text textPage;
	public Text textContent1;
	public Text textContent2;
	int page = 1;

	public void ButtonNextPage(){
		page++;
		if (page == 2) {
			textContent1.gameObject.SetActive (false);
			textContent2.gameObject.SetActive (true);
			textPage.text = "2/2";
		}else{
			HidePanelMain ();
		}
	}
}
