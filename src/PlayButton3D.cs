/*
 * Forwards a pointer click on this object to GameScene.onPlayClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayButton3D : MonoBehaviour, IPointerClickHandler {

	public GameScene game;

	public void OnPointerClick(PointerEventData eventData)
	{
		game.onPlayClick ();
	}
}
