/*
 * Pooled sound playback. SfxPlayer instances are created from a prefab and wait under an inactive
 * container while idle. While sounding, they sit under a playing container and in _soundStack.
 * Sounds are chosen by index or by name into soundsData, and a single-instance sound is skipped
 * while one with the same name is in the stack. Completion, whether from a player's timer or from
 * Stop, removes the player from the stack and returns it to the pool. The sfx and music mute flags
 * are packed into one PlayerPrefs int and reapplied to every active player on each toggle.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SoundManager : MonoBehaviour
{
	#region Singletone
	
	public static SoundManager instance = null;

	#endregion

	public SfxPlayer sfxPlayePrefab;
	public SfxData[] soundsData;

	/// <summary>
	/// PlayerPrefs key holding MuteState.state, with sfx in bit 0 and music in bit 1.
	/// </summary>
	private static string MUTED = "IS_SOUND_MUTED";
	/// <summary>
	/// Built on the first lookup by name. A duplicate sound name makes Dictionary.Add throw.
	/// </summary>
	private Dictionary<string, int> nameToIndex;
	
	private Transform _nonPlayingContainer;
	private Transform _playingContainer;
	
	private List<SfxPlayer> _sfxPool;
	private List<SfxPlayer> _soundStack = new List<SfxPlayer>(); 
	private int _sfxItemsCeatedNum;

	private MuteState isMutedState = new MuteState();

	public bool isSoundMuted{ get { return isMutedState.sfxMuted; }}
	
	public bool isMusicMuted{ get { return isMutedState.musicMuted; }}
	
	public int sfxPoolStartSize = 5;


	/// <summary>
	/// Must run before any playback, because it creates the pool and the containers that
	/// getSFXFromPool and playParallelSound rely on.
	/// </summary>
	protected void initSoundManager()
	{
		initPool();
		isMutedState.state = PlayerPrefs.GetInt(MUTED, 0);

		// Nothing is playing yet at startup, so this loop has no players to update.
		updateSoundsVolume();
	}

	public void ToggleSFX()
	{
		isMutedState.sfxMuted = !isMutedState.sfxMuted;
		// Saving the packed state keeps the choice across sessions.
		PlayerPrefs.SetInt(MUTED, isMutedState.state);
		updateSoundsVolume();
	}
	
	public void ToggleMusic()
	{
		isMutedState.musicMuted = !isMutedState.musicMuted;
		PlayerPrefs.SetInt(MUTED, isMutedState.state);
		updateSoundsVolume();
	}

	private void updateSoundsVolume()
	{
		for (int i = 0; i < _soundStack.Count; i++)
		{
			SfxPlayer player = _soundStack[i];
			if (player.isMusic)
			{
				player.mute = isMutedState.musicMuted;
			}
			else
			{
				player.mute = isMutedState.sfxMuted;
			}
		}
	}
	
	protected void playParallelSound(string s)
	{
		if (nameToIndex == null)
		{
			CreateNameToIndexCollection();
		}
		// Unknown names are ignored without any error.
		if (nameToIndex.ContainsKey(s))
		{
			playParallelSound(nameToIndex[s]);
		}
	}
	
	protected void playParallelSound(int index)
	{
		playParallelSound(soundsData[index]);
	}

	protected void playParallelSound(int index, SoundOptions options=null)
	{
		playParallelSound(soundsData[index], options);
	}

	private void playParallelSound(SfxData data, SoundOptions options=null)
	{
		// Only sounds currently in _soundStack count, so a finished sound can be started again.
		if (data.isSingleInstance)
		{
			// don't play if same is playing
			for (int i = 0; i < _soundStack.Count; i++)
			{
				if (_soundStack[i].isEquals(data))
				{
					return;
				}
			}
		}

		SfxPlayer player = getSFXFromPool();
		player.transform.SetParent(_playingContainer);
		player.play(this, data, options);
		// The completion coroutine can't fire before its WaitForSeconds yield, so assigning
		// onComplete after play still catches it.
		player.onComplete = onSoundComplete;
		_soundStack.Add(player);
	}
	
	public void playCustomSound(SfxData data, SoundOptions options = null)
	{
		playParallelSound (data, options);
	}

	public void Stop(string s)
	{
		if (nameToIndex == null)
		{
			CreateNameToIndexCollection();
		}
		// The name must exist in soundsData, but players are matched by the name stored on each
		// one.
		if (nameToIndex.ContainsKey(s))
		{
			// Goes backwards because onSoundComplete removes entries from _soundStack inside the
			// loop.
			for (int i = _soundStack.Count - 1; i >= 0; i--)
			{
				if (_soundStack[i].GetName().Equals(s))
				{
					_soundStack[i].stop();
					onSoundComplete(_soundStack[i]);
				}
			}		
		}
	}
	
	public void onSoundComplete(SfxPlayer player)
	{
		if (_soundStack.IndexOf(player) >= 0)
		{
			_soundStack.Remove(player);
		}
		// Clearing the callback means a stopped looping or interrupted player's coroutine won't
		// report completion later.
		player.onComplete = null;
		returnSFXToPool(player);
	}
	
	private void CreateNameToIndexCollection()
	{
		nameToIndex = new Dictionary<string, int>();
		for (int i = 0; i < soundsData.Length; i++)
		{
			nameToIndex.Add(soundsData[i].name, i);
		}
	}
	
	private void initPool()
	{
		_nonPlayingContainer = new GameObject("nonPlayingContainer").transform;
		_nonPlayingContainer.SetParent(transform);
		// An inactive parent keeps idle players' GameObjects inactive in the hierarchy.
		_nonPlayingContainer.gameObject.SetActive(false);
		_playingContainer = new GameObject("playingContainer").transform;
		_playingContainer.SetParent(transform);

		_sfxPool = new List<SfxPlayer>();
		for (int i = 0; i < sfxPoolStartSize; i++)
		{
			createSFXInPool();
		}
	}

	private SfxPlayer getSFXFromPool()
	{
		// When the pool is empty it grows by one new player.
		if (_sfxPool.Count == 0)
		{
			createSFXInPool();
		}
		SfxPlayer item = _sfxPool[0];
		_sfxPool.RemoveAt(0);
		return item;
	}
	
	private void createSFXInPool()
	{
		var item = Instantiate(sfxPlayePrefab);
		item.name = "SFX_" + _sfxItemsCeatedNum++;
		returnSFXToPool(item);
	}

	private void returnSFXToPool(SfxPlayer item)
	{
		// The Contains check keeps a player from being listed in the pool twice.
		if (!_sfxPool.Contains(item))
		{
			_sfxPool.Add(item);
			item.transform.SetParent(_nonPlayingContainer);
		}
	}
}

/// <summary>
/// Two mute flags stored as 0 or 1 ints and packed into state, with sfx in bit 0 and music in bit
/// 1.
/// </summary>
internal class MuteState
{
	private int _sfxMuted;
	private int _musicMuted;

	public bool sfxMuted
	{
		get { return _sfxMuted == 1;  }
		set { _sfxMuted = value ? 1 : 0 ;  }
	}
	
	public bool musicMuted
	{
		get { return _musicMuted == 1;  }
		set { _musicMuted = value ? 1 : 0 ;  }
	}

	public int state
	{
		// Both muted gives 1 + (1 << 1) = 3, and music alone gives 2.
		get { return _sfxMuted + (_musicMuted << 1);  }
		set
		{
			// Each bit is masked on unpacking, so higher bits in a stored value are ignored.
			_sfxMuted = value & 0x1 ;
			_musicMuted = (value >>1) & 0x1 ;
		}
	}
	
	public override string ToString()
	{
		return "STATE( "+_sfxMuted+" + "+_musicMuted+") ="+state+" "+Convert.ToString(state, 2);
	}
}
