/*
 * Holds the game state and mode and keeps at most one gameplay instance referenced. LoadGameplay
 * destroys the current one before creating a fresh copy, and UnloadGameplayHandler only destroys.
 * Awake registers the manager and keeps the screen from sleeping.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject _goGameplayHandler;

    private GameObject mgoGameplayHandler;

    public eGameState _CurrentState = eGameState.None;
    public eMode _CurrentMode = eMode.None;

    void Awake()
    {
        CRegister._GameManager = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void LoadGameplay()
    {
        Application.targetFrameRate = 60;
        // Destroy takes effect at the end of the frame, so the old and new instances overlap for
        // that frame.
        UnloadGameplayHandler();
        mgoGameplayHandler = Instantiate(_goGameplayHandler);
        print("sv");
    }

    public void UnloadGameplayHandler()
    {
        if(mgoGameplayHandler != null)
        {
            Destroy(mgoGameplayHandler);
            mgoGameplayHandler = null;
        }
    }
}
