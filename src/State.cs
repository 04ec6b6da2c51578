/// <summary>
/// Game screen states, with None as the default zero value.
/// </summary>
public enum State
{
	None,
	Main,
	Play,
	Pause,
	GameOver,
	Win,
	Continue,
	Shop,
	Options,
	Tutorial,
	RateUs,
	LevelSelect,
	Goals,
	ConfirmAlert
}
