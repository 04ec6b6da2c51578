/*
 * Turns drag events into shop scrolling. The drag start stops the skin animation. Each drag step
 * passes the world-space x movement since the previous step, scaled by 1.414, to OnScroll. The
 * drag end snaps to a skin.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopSwipeCanvas : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ShopController shop;
    public Camera cam;

    private Vector3 _prevTouchPosition;

    // Use this for initialization
    void Awake()
    {
        cam = Camera.main;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _prevTouchPosition = cam.ScreenToWorldPoint(eventData.position);
        shop.OnScrollBegin();
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 touchPosition = cam.ScreenToWorldPoint(eventData.position);
        float delta = (touchPosition.x - _prevTouchPosition.x) * 1.414f;

        shop.OnScroll(delta);
        // Storing the new point keeps each delta incremental; dragging from world x 1.0 to 1.5
        // gives 0.707.
        _prevTouchPosition = touchPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        shop.OnScrollEnd();
    }
}
