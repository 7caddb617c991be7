// Stand-in for Unity's UI (UnityEngine.UI): texts, images, buttons and the aspect ratio fitter, without drawing.
namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
	}

	public class AspectRatioFitter : MonoBehaviour {
		public float aspectRatio;
	}
}
