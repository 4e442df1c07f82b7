// Mode 0 is the level (career) mode, the same value as ModeTypes.LevelMode.
public enum Mode
{
	Default = 0
}
