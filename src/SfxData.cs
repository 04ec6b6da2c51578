/*
 * Inspector-editable description of one sound: clip, looping, single instance, music flag and a
 * volume from 0 to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class SfxData
{
	public string name;
	public AudioClip clip;
	public bool isEndless;
	public bool isSingleInstance;
	public bool isMusic;
	[Range(0,1)]public float volume = 1;
}
