/*
 * Forwards every pointer press on this UI element to GameScene.OnTap; releases are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchCatcher : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public GameScene game;
    public void OnPointerDown(PointerEventData eventData)
    {
        game.OnTap();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
