/*
 * Frame-based sprite animation. Callers feed elapsed time through setDelta, which advances one
 * frame each time the accumulated scaled time passes frameDuration, and read currentSprite to get
 * the sprite to show. When looping, frame indices wrap. Otherwise they hold the last frame and
 * stop playback. isForward mirrors the index only when the sprite is read.
 */
using System;
using UnityEngine;

[Serializable]
public class Animation
{
	public string name;
	private float _time;
	private int _currentFrame;
	private int _totalFrames;
	public bool isLoop;
	public bool isPlay;

	private Sprite[] _frames = new Sprite[]{};
	public float frameDuration = 0.1f;
	public float timeScale = 1;

	public bool isForward = true;
	
	public Sprite[] frames
	{
		set
		{
			_frames = value;
			_totalFrames = _frames.Length;
		}
	}

	public int length
	{
		get { return _totalFrames; }
	}

	public void stop()
	{
		isPlay = false;
	}
	
	public void play()
	{
		isPlay = true;
	}

	public void gotoFrame(int frame)
	{
		currentFrame = frame;
		_time = 0;
	}

	public void setDelta(float t)
	{
		_time += t * timeScale;
		updateFrames();
	}

	private void updateFrames()
	{
		// Recursion uses up whole durations. With a duration of 0.1 and 0.25 accumulated, two
		// frames advance and 0.05 is carried over.
		if (_time > frameDuration)
		{
			_time -= frameDuration;
			currentFrame += 1;
			updateFrames();
		}
	}
	
	private int frameRounded
	{
		get
		{
			if (_totalFrames == 0) return 0;
			int r = _currentFrame % _totalFrames;
			if (!isForward)
			{
				r = _totalFrames -r - 1;
			}
			return r;
		}
	}
	
	public int currentFrame
	{
		get { return _currentFrame; }
		set
		{
			if (_totalFrames == 0)
			{
				isPlay = false;
				return;
			}
			// Without looping, reaching or passing the end holds the last frame and clears isPlay.
			if (value >= _totalFrames && !isLoop)
			{
				_currentFrame = _totalFrames - 1;
				stop();
				return;
			}
			_currentFrame = value % _totalFrames;
		}
	}

	public Sprite currentSprite
	{
		get
		{
			if (_totalFrames == 0) return null;
			return _frames[frameRounded];
		}
	}
}
