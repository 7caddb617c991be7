using UnityEngine;
using UnityEngine.UI;

public class CanvasSelectSkin : MonoBehaviour {
	public Button[] buttons;
	public GameObject mainPanel;
	// Use this for initialization
	void Start () {
		mainPanel.GetComponent<Image> ().color = Camera.main.backgroundColor;
		int index = 0;
		foreach (Button button in buttons) {
			Image[] ims = button.GetComponentsInChildren<Image> ();
			Image im = ims [0];
			im.color = Utilities.getColorFromRGB (160, 160, 160);
			im = ims [1];
			im.color = BlockRandomData.getSharedInstance ().shapeColors [index];
			index++;
		}
		GameData gameData = GameData.getSharedGamedata ();
		ButtonSelect (gameData.currentSkinIndex);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonSelect(int index) {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogEvent("Home", "Settings", "ChangeSkin", index);
		#endif
		int i = 0;
		foreach (Button button in buttons) {
			Image[] ims = button.GetComponentsInChildren<Image> ();
			Image im = ims [0];
			if (i != index) {
				im.color = Utilities.getColorFromRGB (160, 160, 160);
			} else {
				im.color = Utilities.getColorFromRGB (100, 100, 100);
			}
			i++;
		}
		ThemeModeController.UpdateToSkinIndex (index);
	}

	public void ButtonBack() {
		Destroy (gameObject);
	}
}
