// Stand-in for the engine's UI controls (UnityEngine.UI Selectable, Button, Slider). They hold
// their state only; the game's handlers are called directly, as a press would call them.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		Image m_Image;

		public bool interactable = true;

		// The graphic the control tints; the Image on the same object unless another is set.
		public Image image
		{
			get { return m_Image != null ? m_Image : GetComponent<Image>(); }
			set { m_Image = value; }
		}

		// Interactable, and no CanvasGroup on it or above it turns interaction off.
		public bool IsInteractable()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable)
					return false;
			}
			return interactable;
		}
	}

	public class Button : Selectable
	{
	}

	public class Slider : Selectable
	{
		float m_Value;
		float m_MinValue;
		float m_MaxValue = 1f;

		public float minValue
		{
			get { return m_MinValue; }
			set { m_MinValue = value; this.value = m_Value; }
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set { m_MaxValue = value; this.value = m_Value; }
		}

		// Kept between minValue and maxValue.
		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
		}
	}
}
