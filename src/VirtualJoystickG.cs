/*
 * Turns touches on a background image into a joystick vector with X and Z in the range −1 to 1. It
 * moves the knob image to match and returns to centre on release. Horizontal and Vertical use the
 * keyboard axes whenever the matching touch component is exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VirtualJoystickG : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler   {
	public Image bgImage;
	public Image joystickImage;
	Vector3 inputVector;

	public virtual void OnDrag (PointerEventData ped) {
		Vector2 pos;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle
			(bgImage.rectTransform, ped.position, 
				ped.pressEventCamera, out pos)) {
			// Dividing by the background size gives a fraction of its width and height.
			pos.x = (pos.x / bgImage.rectTransform.sizeDelta.x);
			pos.y = (pos.y / bgImage.rectTransform.sizeDelta.y);
			// The +1 and −1 offsets map the point to −1..1 when the pivot sits at the right and
			// bottom edges. For example, with a 200×200 background, a local point of (−100, 100)
			// gives (−0.5, 0.5) and then (0, 0).
			inputVector = new Vector3(pos.x * 2 + 1, 0, pos.y * 2 - 1);	
			// Diagonal drags are clamped to unit length, so the knob moves at most a third of the
			// background size from centre.
			inputVector = (inputVector.magnitude > 1.0f) ? 
				inputVector.normalized : inputVector;
			joystickImage.rectTransform.anchoredPosition = 
				new Vector3(inputVector.x * (bgImage.rectTransform.sizeDelta.x / 3), 
					inputVector.z * (bgImage.rectTransform.sizeDelta.y / 3));
		}
	}
	public virtual void OnPointerDown (PointerEventData ped) {
		OnDrag (ped);
	}
	public virtual void OnPointerUp (PointerEventData ped) {
		inputVector = Vector3.zero;
		joystickImage.rectTransform.anchoredPosition = Vector3.zero;
	}

	public float Horizontal() {
		if (inputVector.x != 0)
			return inputVector.x;
		else
			return Input.GetAxis ("Horizontal");
	}
	public float Vertical() {
		if (inputVector.z != 0)
			return inputVector.z;
		else
			return Input.GetAxis ("Vertical");
	}
}
