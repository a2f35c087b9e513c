/// <summary>
/// Round modes: ScoreHandler gives DropDead 1 ball, ThreeDown 3 balls and TimeAttack 60 seconds.
/// </summary>
public enum eMode
{
    None,
    DropDead,
    ThreeDown,
    TimeAttack
}
