/*
 * Keyboard hooks checked every frame. Escape quits the application, and releasing S saves a
 * screenshot named with the local time down to milliseconds.
 */
using System;
using UnityEngine;

public class AppQuit : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            ScreenCapture.CaptureScreenshot("Screenshot." + DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss.fff") + ".png");
        }
	}
}
