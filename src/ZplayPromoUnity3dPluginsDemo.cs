/*
 * Draws an immediate-mode test panel of five buttons, each calling one promo plugin wrapper when
 * clicked. OnGUI can run several times per frame, so the style is rebuilt and the font looked up
 * on every call.
 */
using UnityEngine;


	public class ZplayPromoUnity3dPluginsDemo : MonoBehaviour
	{
		public Texture Button0;
		public Texture Button1;

		void OnGUI()
		{
			GUIStyle style = new GUIStyle(GUI.skin.button);
			style.fontSize = 30;
			// Resources.Load returns null if no Font exists at Fonts/comic, and the style then
			// uses the skin's default font.
			Font font =
					(Font)Resources.Load("Fonts/comic", typeof(Font));
			style.font = font;
			style.normal.textColor = Color.white;
			style.hover.textColor = Color.white;

			/**** init ****/
			if (GUI.Button(new Rect(40, 144, 220, 150), "device init", style))
			{
				ZplayPromoUnity.initWithAppkey("YOUR_APP_KEY","YOUR_APP_SECRET", "YOUR_CHANNEL_ID", false);
			}

			/**** show Task ****/
			if (GUI.Button(new Rect(40, 364, 220, 150), "show pushplat", style))
			{
				ZplayPromoUnity.showPushPlatWithShowType();
			}

			/**** get award ****/
			if (GUI.Button(new Rect(300, 364, 220, 150), "get award", style))
			{
				ZplayPromoUnity.getAward();
			}

			/**** get TaskList ****/
			if (GUI.Button(new Rect(40, 624, 220, 150), "get TaskList", style))
			{
				ZplayPromoUnity.getTaskList();
			}

			/**** TaskList report ****/
			if (GUI.Button(new Rect(300, 624, 220, 150), "TaskList report", style))
			{
				string eventID = "eventID";
				ZplayPromoUnity.commitTaskWithEventID(eventID);
			}
		}

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}
	}
