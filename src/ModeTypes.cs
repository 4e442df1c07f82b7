// Game modes; the values are the ones ModeInfo stores in PlayerPrefs.
public enum ModeTypes
{
	LevelMode = 0,
	FreeMode1 = 1,
	FreeMode2 = 2
}
