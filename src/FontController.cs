/*
 * Sets the sibling Text's font from the current locale whenever this object is enabled, and for
 * button labels also the locale's button text size.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FontController : MonoBehaviour
{
    public Text textComponent;
    public bool isButtonText;

	/// <summary>
	/// Fills the Text reference in the editor when the object is selected.
	/// </summary>
	void OnDrawGizmosSelected()
	{
		if(textComponent == null)
			textComponent = GetComponent<Text>();
	}

	public void RefreshFont()
	{
		if(textComponent == null)
			textComponent = GetComponent<Text>();
		// Before the locale controller exists, nothing is changed.
		if(LocaleController.instance != null)
		{
			textComponent.font = LocaleController.instance.currentLocale.font;
			if(isButtonText)
				textComponent.fontSize = LocaleController.instance.currentLocale.buttonTextSize;
		}
	}

	void OnEnable()
	{
		RefreshFont();
	}
	
}
