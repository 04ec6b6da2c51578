/*
 * Lifts a UI element above a bottom banner: Start scales a dpi-based banner height by a
 * screen-height ratio, adds 50 and the inspector delta, and writes the result as the anchored
 * position.
 */
using UnityEngine;



public class ButtonOverBannerAlign : MonoBehaviour {

    private float _scale;
    public Vector2 delta = Vector2.zero;

    void Start () {
        _scale = 2726.0f / Screen.height;

        RectTransform thisrect = GetComponent<RectTransform>();
        thisrect.anchoredPosition = new Vector2(0.0f, CalculateBannerHeight() * _scale + 50) + delta;
    }

    /// <summary>
    /// Picks 32, 50 or 90 density-independent units by screen height in those units. For example,
    /// dpi 320 gives factor 2, so a 1280-pixel screen (640 units) falls in the middle band and
    /// returns 100.
    /// </summary>
    int CalculateBannerHeight()
    {
        float dpiScaleFactor = Screen.dpi / 160.0f;
        if (Screen.height <= 400 * dpiScaleFactor)
        {
            return Mathf.RoundToInt(32 * dpiScaleFactor);
        }
        else if (Screen.height <= 720 * dpiScaleFactor)
        {
            return Mathf.RoundToInt(50 * dpiScaleFactor);
        }
        else
        {
            return Mathf.RoundToInt(90 * dpiScaleFactor);
        }
    }
}
