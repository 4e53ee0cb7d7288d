/*
 * Sets the Unity CanvasScaler on the same GameObject once at start. Screens at least as wide as
 * 16:9 match height (1), and narrower screens match width (matchWidth, left at 0).
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELROLIX.UI
{
	public class CanvasScaler : MonoBehaviour
	{
		float matchWidth;
		float refScreenRatio = 16f / 9f;
		float thisScreenRatio = 16f / 9f;
		float matchHeight = 1f;

		private void Start()
		{
			thisScreenRatio = (float)Screen.width / (float)Screen.height;
			if (thisScreenRatio >= refScreenRatio)
				GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = matchHeight;
			else
				GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = matchWidth;
		}
	}
}
