/// <summary>
/// The game's phases; ScoreHandler runs the Time Attack clock only during Play.
/// </summary>
public enum eGameState
{
    None,
    Play,
    Pause,
    GameOver
}
