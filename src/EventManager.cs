/*
 * Event hub that components subscribe to for pause, resume, pitch, game over, retry and video
 * completion. It registers itself in CRegister and survives scene loads. Pause and Resume raise
 * their event before changing Time.timeScale. PitchReady fires only in the Play state, and
 * GameOver sets its state before notifying.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{

    public delegate void GameEvent();
    public event GameEvent ResumeEvent;
    public event GameEvent PauseEvent;
    public event GameEvent PitchReadyEvent;
    public event GameEvent GameOverEvent;
    public event GameEvent RetryEvent;
    public event GameEvent VideoWatched;

    void Awake()
    {
        CRegister._EventManager = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// new pitch
    /// </summary>
    public void PitchReady()
    {
        if (CRegister._GameManager._CurrentState == eGameState.Play)
        {
            PitchReadyEvent();
        }
    }

    /// <summary>
    /// pause the game
    /// </summary>
    public void Pause()
    {
        PauseEvent();

        // A time scale of 0 halts physics and scaled waits, such as Ball's camera reset coroutine.
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// resume the game
    /// </summary>
    public void Resume()
    {
        ResumeEvent();

        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// game over
    /// </summary>
    public void GameOver()
    {
        // The state is set first so handlers see GameOver when they run.
        CRegister._GameManager._CurrentState = eGameState.GameOver;
        GameOverEvent();
    }

    public void VideoCompleted()
    {
        VideoWatched();
    }

    public void OnResetEvent()
    {
        
    }

    public void Retry()
    {
        RetryEvent();
    }


}
