/*
 * The left on-screen stick. Pressing or dragging on the background sets the input vector from the
 * touch point, releasing resets the vector and the knob to zero, and GetInputDirection hands the
 * vector out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LeftJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler {
	public Image bgImage;
	public Image joystickImage;
	Vector3 inputVector;

	public virtual void OnDrag (PointerEventData ped) {
		Vector2 pos;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle
			(bgImage.rectTransform, ped.position, 
				ped.pressEventCamera, out pos)) {
			// The point is relative to the pivot, so dividing by size and doubling maps a centred
			// background's edges to ±1: x 50 on width 200 gives 0.5. Longer vectors are then
			// normalised.
			pos.x = (pos.x / bgImage.rectTransform.sizeDelta.x);
			pos.y = (pos.y / bgImage.rectTransform.sizeDelta.y);
			inputVector = new Vector3(pos.x * 2, pos.y * 2, 0);	
			inputVector = (inputVector.magnitude > 1.0f) ? 
				inputVector.normalized : inputVector;
			joystickImage.rectTransform.anchoredPosition = 
				new Vector3(inputVector.x * (bgImage.rectTransform.sizeDelta.x / 3), 
					inputVector.y * (bgImage.rectTransform.sizeDelta.y / 3));
		}
	}
	public virtual void OnPointerDown (PointerEventData ped) {
		OnDrag (ped);
	}
	public virtual void OnPointerUp (PointerEventData ped) {
		inputVector = Vector3.zero;
		joystickImage.rectTransform.anchoredPosition = Vector3.zero;
	}

	public Vector3 GetInputDirection() {
		return inputVector;
	}
}
