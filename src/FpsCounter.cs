/*
 * A coroutine counts frames and, once a second of time has built up, shows that count as FPS.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour
{
	private float timer = 0.0f;
	
	private float frames = 0.0f;
	
	private float midFps = -1f;
	
	public Text textfield;
	
	
	void Start ()
	{
		StartCoroutine(UpdateFPS());
	}
	
	IEnumerator UpdateFPS()
	{
		while (true) {
			float dt = Time.deltaTime;
			timer += dt;
			frames += 1;
			
			if (timer >= 1.0f)
			{
				textfield.text = "FPS: " + frames.ToString("F1");
				// Subtracting one second instead of zeroing keeps the overshoot for the next
				// window.
				timer--; frames = 0;
			}
			yield return null;
		}    
	}
}
