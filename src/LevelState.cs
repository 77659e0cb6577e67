/// <summary>
/// Lists the level states, with LevelSelector as the only value.
/// </summary>
public enum LevelState
{
    LevelSelector
}
