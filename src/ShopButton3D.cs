/*
 * Forwards a pointer click on this object to GameScene.onShopClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopButton3D : MonoBehaviour, IPointerClickHandler {

	public GameScene game;

	public void OnPointerClick(PointerEventData eventData)
	{
		game.onShopClick();
	}
}
