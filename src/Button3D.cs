/*
 * Shrinks a target transform while pressed and, on click, plays the click sound and fires
 * OnClickEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Button3D : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {

	public delegate void ButtonClick();

	/// <summary>
	/// Starts as an empty delegate so a click with no subscribers does nothing.
	/// </summary>
	public ButtonClick OnClickEvent = delegate {};

	/// <summary>
	/// Defaults to false and gates only the scaling; clicks still play the sound and fire the
	/// event.
	/// </summary>
	public bool isInteractive = false;

	public Transform scalable;

    public Vector3 defaultLocalScale;
    public Vector3 pressedLocalScale;

    public void OnPointerClick (PointerEventData eventData)
	{
		MySoundManager.instance.playClick();
		OnClickEvent();
	}

	public void OnPointerDown (PointerEventData eventData)
	{
        if (isInteractive && scalable != null) {
            scalable.localScale = pressedLocalScale;
        }
	}

	public void OnPointerUp (PointerEventData eventData)
	{
        if (isInteractive && scalable != null) {
            scalable.localScale = defaultLocalScale;
        }
	}
}
