// Stand-in for the engine's UnityEngine.UI.CanvasScaler: holds how far the canvas matches the
// screen's width (0) or height (1); nothing is scaled.
namespace UnityEngine.UI
{
	public class CanvasScaler : MonoBehaviour
	{
		public float matchWidthOrHeight;
	}
}
