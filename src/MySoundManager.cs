/*
 * Gives each game sound its own method, which passes a fixed clip id or clip name to the inherited
 * playParallelSound. A static instance lets other components, such as the shop and the click
 * handler, call these methods. Awake registers the first copy as instance and destroys the
 * GameObject of any later copy, then calls initSoundManager.
 */
using UnityEngine;

public class MySoundManager : SoundManager {
    /// <summary>
    /// Set by the first Awake to run; later copies never overwrite it.
    /// </summary>
    public static MySoundManager instance = null;
    
    void Awake() {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
        
        initSoundManager();
	}
    
    /// <summary>
    /// Plays the caller's clip id with playOneShot set in SoundOptions, unlike most methods here,
    /// which pass no options.
    /// </summary>
    public void playTap(int id)
    {
        playParallelSound(id, new SoundOptions{playOneShot=true});
    }

    public void playCollect()
    {
        playParallelSound(10);
    }
    
    public void playFail()
    {
        playParallelSound(11);
    }
    
    public void playCoin()
    {
        playParallelSound(12);
    }
    
    public void playNoMoney()
    {
        playParallelSound(14);
    }
    
    public void playUnlock()
    {
        playParallelSound(15);
    }

    public void playUnableToUnlock()
    {
        playParallelSound("unable_to_unlock");
    }
    
    public void playCollision()
    {
        playParallelSound(2);
    }
    
    public void PlayCoin()
    {
        playParallelSound(3);
    }
    
    public void PlayFast()
    {
        playParallelSound(4);
    }
    
    public void PlaySlow()
    {
        playParallelSound("slow");
    }
    
    public void playLeft()
    {
        playParallelSound("left");
    }
    
    public void playRight()
    {
        playParallelSound("right");
    }
    
    public void playIntro()
    {
        playParallelSound("intro");
    }
    
    public void playMusic()
    {
        playParallelSound(0);
    }

    public void playCheckpoint()
    {
        playParallelSound(2);
    }
    
    public void playMultiplier()
    {
        playParallelSound(10);
    }
    
    /// <summary>
    /// Forwards pitchAmount as the SoundOptions pitch for clip 11; callers that omit it pass 1.
    /// </summary>
    public void playFramePass(float pitchAmount = 1f)
    {
        playParallelSound(11, new SoundOptions{pitch=pitchAmount});
    }
    
    public void playGuitarHighscore()
    {
        playParallelSound(13);
    }

    
    public void play10K()
    {
        playParallelSound(16);
    }
    
    public void playStep()
    {
        playParallelSound(17);
    }
    
    public void playClick()
    {
        playParallelSound(18);
    }
}
