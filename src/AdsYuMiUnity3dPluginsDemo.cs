/*
 * Draws a test panel of seven buttons that call the static AdsYuMiUnity methods. The buttons
 * create and remove a banner, prepare and show an interstitial, and prepare, check and play a
 * video. The style, font and layout are rebuilt from the current screen size on every OnGUI call,
 * so nothing is kept between frames.
 */
using UnityEngine;

public class AdsYuMiUnity3dPluginsDemo : MonoBehaviour
{

    void OnGUI ()
    {
        GUIStyle style = new GUIStyle(GUI.skin.button);
        style.fontSize = 25;
        Font font = (Font)Resources.Load( "Fonts/comic" , typeof( Font ) );
        style.font = font;
        style.normal.textColor = Color.white;
        style.hover.textColor = Color.white;

        string adID = "YOUR_AD_KEY";
        string channelStr = string.Empty;
        string versionStr = string.Empty;

        // Two columns share the width left after a 40 px left margin, a 10 px gap and 40 px on the
        // right. With Screen.width 1080, each button is (1080 - 90) / 2 = 495 px wide and the
        // right column starts at x 545.
        int width = (Screen.width - 80 - 10) / 2;
        // Three columns with two 10 px gaps: at width 1080 each is (1080 - 100) / 3 = 326 px,
        // placed at x 40, 376 and 712.
        int thirdWidth = (Screen.width - 80 - 20) / 3;

        int w = Screen.width / 2;
        int h = Screen.height / 2;

        if(GUI.Button(new Rect(40,44,width,120), "init banner" , style))
        {

            AdsYuMiUnity.initAdsYuMiView(AdsYuMiUnity.AdViewYMType.AdViewTypeNormalBanner, adID,channelStr, versionStr, false);

            // Positioned after the view is created. On a 1080x1920 screen, w is 540 and h is 960,
            // so the banner goes to x (540 - 320) / 2 = 110, y 910.
            AdsYuMiUnity.setPosition((w - 320) / 2, h -50);
          
            
        }

        
        if (GUI.Button(new Rect(40 + width + 10, 44, width, 120), "reomve banner", style))
        {
            AdsYuMiUnity.releaseAdsYuMiView();
        }



        if (GUI.Button(new Rect(40, 174, width, 120), "init interstital", style))
        {
            AdsYuMiUnity.initAdsYuMiInterstitalView(adID,channelStr,versionStr,false);
           
        }

        
        if (GUI.Button(new Rect(40 + width + 10, 174, width, 120), "present interstital", style))
        {
            AdsYuMiUnity.presentAdsYuMiInterstitalView();
        }



        if (GUI.Button(new Rect(40, 304, thirdWidth, 120), "init video", style))
        {
             AdsYuMiUnity.initAdsYuMiVideoView(adID,channelStr,versionStr);
        }
        
        // Only logs the result; the play button below does not check it first.
        if (GUI.Button(new Rect(40 + thirdWidth + 10, 304, thirdWidth, 120), "isReady", style))
        {
            bool isReady = AdsYuMiUnity.isVideoPlayable();
            Debug.Log(isReady ? "existed video" : "no video");
        }


        if (GUI.Button(new Rect(40 + thirdWidth * 2 + 20, 304, thirdWidth, 120), "play video", style))
        {
            AdsYuMiUnity.playVideo();
        }
    }


	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		
	}

   
}
