/// <summary>
/// Per-call playback settings for SfxPlayer.play: one-shot mode and a pitch that defaults to 1.
/// </summary>
public class SoundOptions
{
	public bool playOneShot;
	public float pitch = 1f;
}
