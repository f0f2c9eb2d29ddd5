// Stand-in for the Unity engine's UI (UnityEngine.UI): texts, images and the aspect fitter hold
// their values for the host to read; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public RectTransform rectTransform => (RectTransform)transform;

		// The fade's end value is set at once on the object's CanvasRenderer.
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) => GetComponent<CanvasRenderer> ().SetAlpha (alpha);
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize;
	}

	public class Image : Graphic
	{
		float fill = 1f;
		public float fillAmount {
			get => fill;
			set => fill = System.Math.Clamp (value, 0f, 1f);
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture;
		public Rect uvRect = new Rect (0f, 0f, 1f, 1f);
	}

	public class AspectRatioFitter : MonoBehaviour
	{
		public float aspectRatio;
	}
}
