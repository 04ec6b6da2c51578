/*
 * Plays one SfxData through the attached AudioSource for SoundManager. play applies the clip,
 * looping, mute from the manager's flags and pitch, then starts playback. For a sound that doesn't
 * loop, it waits clip length divided by pitch before calling onComplete. Muting sets volume to
 * zero, and unmuting restores the data's volume.
 */
using System;
using System.Collections;
using UnityEngine;

public class SfxPlayer : MonoBehaviour
{
	public delegate void OnCompleteSound(SfxPlayer player);
	private AudioSource audioSource;
	private float _timeout;
	public OnCompleteSound onComplete;
	private SfxData _data;
	
	public bool isMusic{ get { return _data.isMusic; }}
	
	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public void play(SoundManager mgr, SfxData data, SoundOptions options)
	{
		_data = data;
		
		audioSource.clip = data.clip;	
		audioSource.loop = data.isEndless;
		
		if (data.isMusic)
		{
			mute = mgr.isMusicMuted;
		}
		else
		{
			mute = mgr.isSoundMuted;
		}

		// A null options object means pitch 1 and a normal Play.
		audioSource.pitch = options==null ? 1 : options.pitch;
		
		if (options == null)
		{
			audioSource.Play();
		}
		else
		{
			if(options.playOneShot)
			{
				audioSource.PlayOneShot(audioSource.clip);
			}
			else
			{
				audioSource.Play();
			}
		}
		
		// At pitch 2, a 3-second clip completes after 1.5 seconds.
		_timeout = audioSource.clip.length / audioSource.pitch;
		if(!data.isEndless)
		{
			StartCoroutine(waitUntilEnd());
		}
	}

	public bool mute 
	{
		set
		{
			// Unmuting reads _data, so mute must not be set to false before play has run.
			if(value == true) audioSource.volume = 0;
			else audioSource.volume = _data.volume;
		}
	}
	
	public void stop()
	{
		audioSource.Stop();
	}

	private IEnumerator waitUntilEnd()
	{
		yield return new WaitForSeconds(_timeout);
		
		if(onComplete != null)
		{
			onComplete(this);
		}
		yield return null;
	}

	public bool isEquals(SfxData data)
	{
		// Players match by sound name, which is how single-instance checks find duplicates.
		return _data.name.Equals(data.name);
	}

	public string GetName()
	{
		if(_data != null) return _data.name;
		return null;
	}
}
