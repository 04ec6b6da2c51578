/*
 * A game platform that shows its number in an optional text, can be recolored, and can switch its
 * collider to a trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformController : MonoBehaviour
{
	Collider _collider;
    public Text numberText;
    [HideInInspector]
    public GameScene game;
    [HideInInspector]
    public int index;

    /// <summary>
    /// Cached here so the getter does not parse the label back.
    /// </summary>
    int _number;

	Color _color; 

    Renderer objRenderer;

    //  Platform number; it is shown only if the platform has numberText (markers have static text instead)
    public int number 
    {
        get 
        {
            return _number;    
        }
        set
        {
            _number = value;
            // Marker platforms have no numberText, so only the stored value changes for them.
            if(numberText != null)
            {
                numberText.text = value.ToString();
            }
        }
    }
	
	public Color color
	{
		get
		{
			return _color;	
		}
		set
		{
			_color = value;
			// Reading Renderer.material makes a per-renderer material copy, so the tint affects
			// only this platform.
			objRenderer.material.color = value;
		}
	}
	
	void Awake()
	{
		// Components are cached in Awake, so color and MakeTransparent need Awake to have run.
		_collider = GetComponent<Collider>();
        objRenderer = GetComponent<Renderer>();
	}

	internal void MakeTransparent(bool transparent = true)
	{
		// As a trigger, the collider still reports contacts but no longer blocks bodies; passing
		// false makes it solid again.
		_collider.isTrigger = transparent;
	}
}
