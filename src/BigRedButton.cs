/*
 * Gives a UI image a pressed look: pointer down swaps in the pressed sprite and, when a
 * RectTransform is set, moves it to pressedPosition; pointer up restores both.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BigRedButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public Image imageToChange;

	public Sprite defaultSprite;
	public Sprite pressedSprite;

	public bool isInteractive = true;

	public RectTransform transformToMoveDown;

	public Vector2 defaultPosition;
	public Vector2 pressedPosition;

	void Awake() {
	}

	public void OnPointerDown(PointerEventData eventData) {
		if (isInteractive) {
			imageToChange.sprite = pressedSprite;

			if (transformToMoveDown != null) {
				transformToMoveDown.anchoredPosition = pressedPosition;
			}
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		// Up is gated by isInteractive as well, so clearing it between down and up leaves the
		// pressed sprite and position in place.
		if (isInteractive) {
			imageToChange.sprite = defaultSprite;

			if (transformToMoveDown != null) {
				transformToMoveDown.anchoredPosition = defaultPosition;
			}
		}
	}
}
