/*
 * Tints a UI Image or a SpriteRenderer in response to pointer events. Each handler updates the
 * down or hover flag, then refreshImg picks a colour: down takes priority over hover, and hover
 * over normal. If neither renderer was assigned, Awake finds whichever one is on the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnHighliter : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{

	public UnityEngine.UI.Image img;
	public bool isImage;
	public SpriteRenderer spr;
	
	public Color normal = Color.white;
	public Color hover = new Color(0.95f, 0.95f, 0.95f);
	public Color down = new Color(0.75f, 0.75f, 0.75f);
	public Color disabled = new Color(0.75f, 0.75f, 0.75f, 0.5f);
	
	private bool _isDown;
	private bool _isHover;

	void Awake()
	{
		if (img == null && spr == null)
		{
			img = GetComponent<UnityEngine.UI.Image>();
			// isImage decides which renderer setColor writes to. When it is false, spr is used.
			isImage = img != null;
			if (!isImage)
			{
				spr = GetComponent<SpriteRenderer>();
 			}
		}
		else
		{
			isImage = img != null;
		}
	}

	void refreshImg()
	{
		if (_isDown)
		{
			setColor(down);
			return;
		} 
		
		if (_isHover)
		{
			setColor(hover);
			return;
		}
		
		setColor(normal);
	}

	/// <summary>
	/// With no Image and no SpriteRenderer found, spr stays null and this write fails.
	/// </summary>
	void setColor(Color color)
	{
		if (isImage)
		{
			img.color = color;
		}
		else
		{
			spr.color = color;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		_isDown = true;
		refreshImg();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		_isDown = false;
		refreshImg();
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		_isHover = true;
		refreshImg();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		// Leaving also clears the pressed flag, so the button drops straight back to the normal
		// tint.
		_isHover = false;
		_isDown = false;
		refreshImg();
	}
}
