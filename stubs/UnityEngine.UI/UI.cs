// Stands in for Unity's UI library: texts, images, buttons and input fields that hold what the scripts and the host set.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool fillClockwise = true;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public static class LayoutUtility
    {
        /// <summary>The width the Text under the rect would take: half its font size per character.</summary>
        public static float GetPreferredWidth(RectTransform rect)
        {
            Text t = rect.GetComponentInChildren<Text>();
            return t == null ? 0 : t.text.Length * t.fontSize * 0.5f;
        }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}
