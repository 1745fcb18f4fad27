// Stand-in for Unity's UI components (namespace UnityEngine.UI): a label's text and a bar's fill,
// which the host prints instead of drawing.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public float fillAmount = 1;
	}
}
