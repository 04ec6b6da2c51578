/*
 * Sprite sequence with a timing per frame. The current index wraps in both directions through next
 * and prev, and timeToNext and timeToPrev read the timing of the current frame and of the one
 * before it.
 */
using System;
using UnityEngine;

namespace Anthill.Animation
{
	[Serializable]
	public class AntAnimation
	{
		public string name;
		private int _currentFrame;
		private int _prevFrame;
		
		public Sprite[] frames = new Sprite[]{};
		public float[] timings = new float[]{};
		public float timeScale = 1;
		
		public int totalFrames
		{
			get { return frames.Length; }
		}

		public void next()
		{
			currentFrame++;
		}

		public void prev()
		{
			currentFrame--;
		}

		public int currentFrame
		{
			get { return _currentFrame; }
			set
			{
				// Negative indices wrap through a second assignment. With 4 frames, -1 becomes -1
				// % 4 + 4 = 3.
				if (value < 0)
				{
					currentFrame = value % totalFrames + totalFrames;
					return;
				}
				_currentFrame = value % totalFrames;
				// The cyclic predecessor, so frame 0 of 4 has previous frame 3.
				_prevFrame = (_currentFrame + totalFrames - 1)% totalFrames;
			}
		}
		
		public Sprite currentSprite
		{
			get { return frames[_currentFrame]; }
		}

		public float timeToNext
		{
			get
			{
				return timings[_currentFrame];
			}
		}

		public float timeToPrev
		{
			get
			{
				return timings[_prevFrame];
			}
		}
		
	}
}
