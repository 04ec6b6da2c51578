/*
 * Plays a full-screen wipe on a filled Image. It closes with an accelerating clockwise fill,
 * resets the game while the screen is covered, then reopens counterclockwise after a short pause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelEndEffect : MonoBehaviour {

	public Image img;
	public GameScene game;

	float _percents;
	float _speed;
	
	public void play()
	{
		img.fillClockwise = true;
		_percents = 0f;
		_speed = 1f;
		// Speed starts at 1 on every call, so each play begins slowly.
		StartCoroutine(closeEffect());
	}
	
	IEnumerator closeEffect()
	{
		while(true)
		{
			_percents += Time.deltaTime * _speed;
			// Grows 20 percent per frame, so the fill accelerates until it covers the screen.
			_speed *= 1.2f;
			img.fillAmount = _percents;
			if(_percents >= 1f)
			{
				// The reset runs while the image fully covers the view, hiding the change.
				game.reset();
                img.fillClockwise = false;

                StartCoroutine(openEffect());
				break;
			}
			yield return null;
		}
		yield return null;
	}

	
	IEnumerator openEffect()
	{

		yield return new WaitForSeconds(0.2f);
		while(true)
		{
			_percents -= Time.deltaTime * _speed;
			// The speed left over from closing is large, so it shrinks by 30 percent per frame but
			// never below 2, which keeps the reveal from stalling.
			_speed *= 0.7f;
			if(_speed<2f)
			{
				_speed = 2f;
			}
			img.fillAmount = _percents;
			if(_percents <= 0f)
			{
				break;
			}
			yield return null;
		}
		yield return null;
	}
}
