/*
 * Static references to managers. BallManager, GameManager and EventManager assign theirs in Awake.
 */
using UnityEngine;

public class CRegister
{
    public static BallManager _BallManager;
    public static ScoreHandler _ScoreHandler;
    public static GameManager _GameManager;
    public static EventManager _EventManager;
}
