/*
 * Plays the shared click sound whenever a pointer presses on this UI object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaySFXOnClick : MonoBehaviour, IPointerDownHandler {

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData){
        MySoundManager.instance.playClick();
    }

    #endregion
}
