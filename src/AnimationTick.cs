/*
 * Drives an Animation on a SpriteRenderer. Start binds the inspector frames and rewinds to frame
 * 0, and Update advances by frame time while playing and copies the current sprite to the
 * renderer. setFrames writes to image, so it must run after Start has fetched the renderer.
 */
using UnityEngine;
using Anthill.Animation;

public class AnimationTick : MonoBehaviour
{

	public SpriteRenderer image;

	public Sprite[] frames;
	
	public Animation anim;

	public AnimationTick () {}
	
	void Start ()
	{
		image = GetComponent<SpriteRenderer>();
		anim.frames = frames;
		anim.gotoFrame(0);
	}

	public void setFrames(Sprite[] framesArr)
	{
		frames = framesArr;
		anim.frames = framesArr;
		anim.gotoFrame(0);
		image.sprite = anim.currentSprite;
	}
	
	void Update ()
	{
		if (anim.isPlay)
		{
			anim.setDelta(Time.deltaTime);
			image.sprite = anim.currentSprite;
		}
	}
}
