/*
 * Forwards each pointer press on this object to the game's tap handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameTap : MonoBehaviour, IPointerDownHandler
{
	public GameScene game;

	public void OnPointerDown(PointerEventData eventData)
	{
       	game.OnTap();
	}
}
