using UnityEngine;

/// <summary>
/// Score, balls and time of one round, beside the BallManager. The round starts from the mode:
/// DropDead has 1 ball, ThreeDown 3 balls and TimeAttack 60 seconds. Each time the balls or the
/// seconds run out, the ball manager is told once.
/// </summary>
public class ScoreHandler : MonoBehaviour
{
    int miScore;
    int miBallCount;
    float mfTime;
    bool mbRoundOver;

    void Awake()
    {
        CRegister._ScoreHandler = this;

        switch (CRegister._GameManager._CurrentMode)
        {
            case eMode.DropDead:
                miBallCount = 1;
                break;
            case eMode.ThreeDown:
                miBallCount = 3;
                break;
            case eMode.TimeAttack:
                mfTime = 60.0f;
                break;
        }

        CRegister._EventManager.VideoWatched += OnVideoWatched;
    }

    /// <summary>
    /// Time Attack counts down only during Play, so a pause or the end of the round stops it.
    /// </summary>
    void Update()
    {
        if (CRegister._GameManager._CurrentMode != eMode.TimeAttack || CRegister._GameManager._CurrentState != eGameState.Play || mbRoundOver)
            return;

        int iTime = GetTime();
        mfTime -= Time.deltaTime;
        if (GetTime() != iTime)
            ShowOnHUD();

        if (mfTime <= 0)
            RoundOver();
    }

    public int GetMode()
    {
        return (int)CRegister._GameManager._CurrentMode;
    }

    public int GetScore()
    {
        return miScore;
    }

    public int GetTime()
    {
        return mfTime > 0 ? Mathf.CeilToInt(mfTime) : 0;
    }

    public int GetBallCount()
    {
        return miBallCount;
    }

    public void AddScore(int iScore)
    {
        miScore += iScore;
        ShowOnHUD();
    }

    /// <summary>
    /// A missed ball costs a ball in the ball modes. Time Attack has no balls to lose.
    /// </summary>
    public void BallMissed()
    {
        if (CRegister._GameManager._CurrentMode == eMode.TimeAttack)
            return;

        miBallCount -= 1;
        ShowOnHUD();

        if (miBallCount <= 0 && !mbRoundOver)
            RoundOver();
    }

    void RoundOver()
    {
        mbRoundOver = true;
        GetComponent<BallManager>().OnGameOver();
    }

    /// <summary>
    /// The revive grant sets one ball, or 15 seconds in Time Attack, rather than adding to what is
    /// left.
    /// </summary>
    void OnVideoWatched()
    {
        if (CRegister._GameManager._CurrentMode == eMode.TimeAttack)
            mfTime = 15.0f;
        else
            miBallCount = 1;

        mbRoundOver = false;
        ShowOnHUD();
    }

    void ShowOnHUD()
    {
        GameplayHUD hud = FindObjectOfType<GameplayHUD>();
        if (hud == null)
            return;

        if (CRegister._GameManager._CurrentMode == eMode.TimeAttack)
            hud.SetTime(GetTime());
        else
            hud.SetBallCount(miBallCount);
        hud.SetScore(miScore);
    }

    void OnDestroy()
    {
        CRegister._EventManager.VideoWatched -= OnVideoWatched;
    }
}
