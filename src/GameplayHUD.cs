/*
 * In-game HUD that fades the menu music into gameplay music and shows the score with either the
 * remaining time or the ball count. It also enables and disables the pitch button. It subscribes
 * to the event manager's pitch-ready, game-over, pause, resume and retry events in Start and
 * removes the same handlers in OnDestroy. At game over it opens the revive popup when isLoaded
 * reports true, and the game-over screen otherwise. _isBack blocks the back key and app pause from
 * the moment of a pause until two seconds after the resume.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayHUD : GUIItemsManager
{
    public GameObject _goPitchBtn, _goScore, _goTime, _goTimeImg, _goBallCountImg, _goBallCount;

    string NextScreen;

    void Start()
    {
        Init();
        CRegister._GameManager._CurrentState = eGameState.Play;
        Time.timeScale = 1;
        InvokeRepeating("SetBGVolume", 0.05f, 0.05f);

        Invoke("AccessAfterDelay", 0.03f);

        CRegister._EventManager.PitchReadyEvent += OnPitchReady;
        CRegister._EventManager.GameOverEvent += OnGameOver;
        CRegister._EventManager.ResumeEvent += OnResume;
        CRegister._EventManager.PauseEvent += OnPause;
        CRegister._EventManager.RetryEvent += OnRetry;
    }

    int miFadeStep = 0;
    /// <summary>
    /// This runs every 0.05s and lowers the volume by 0.08 each call. After 10 calls (0.5s) the
    /// volume has fallen by 0.8 in total; it is then set to 0.2, the gameplay music starts, and the
    /// repeat stops. Resetting the step count lets a later HUD repeat the fade.
    /// </summary>
    void SetBGVolume()
    {
        miFadeStep += 1;
        CSoundManager.Instance.MusicPlayer.Volume -= 0.08f;

        if(miFadeStep == 10)
        {
            miFadeStep = 0;
            CSoundManager.Instance.MusicPlayer.Volume = 0.2f;
            CSoundManager.Instance.MusicPlayer.Play(Common.Music_BG);

            CancelInvoke("SetBGVolume");
        }
    }

    public void AccessAfterDelay()
    {
        // Time Attack shows the remaining time; every other mode shows the ball count instead.
        if (CRegister._GameManager._CurrentMode == eMode.TimeAttack)
            SetTime(CRegister._ScoreHandler.GetTime());
        else
            SetBallCount(CRegister._ScoreHandler.GetBallCount());

        SetScore(CRegister._ScoreHandler.GetScore());
    }

    public override void OnButtonCallBack(GUIItem item)
    {
        if (mbIsAnimating)
            return;

        CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Click);

        if (item.name == "Pause")
        {
            NextScreen = "GamePauseUI";

            CRegister._EventManager.Pause();
            UICanvasHandler.Instance.LoadScreen("GamePauseUI");
        }
        else if(item.name == "Pitch")
        {
            CAdmobHelper.Instance.RemoveAds(false);
            // The button stays disabled until OnPitchReady or ActivePitchButton makes it
            // interactable again, so this button cannot request another ball in the meantime.
            item.GetComponent<Button>().interactable = false;
            CRegister._BallManager.CreateBall();
        }
    }

    void OnScreenDestroy()
    { 
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen(NextScreen);
    }

    public void SetScore(int iScore)
    {
        _goScore.GetComponent<Text>().text = string.Empty + iScore;
    }

    public void SetTime(int iTime)
    {
        // A positive time shows the time and hides the ball count. Zero or below clears only the
        // time label and icon and leaves the ball count as it was.
        if (iTime > 0)
        {
            _goTime.GetComponent<Text>().text = string.Empty + iTime;
            _goTimeImg.GetComponent<Image>().enabled = true;
            _goBallCount.GetComponent<Text>().text = string.Empty;
            _goBallCountImg.GetComponent<Image>().enabled = false;
        }
        else
        {
            _goTime.GetComponent<Text>().text = string.Empty;
            _goTimeImg.GetComponent<Image>().enabled = false;
        }
    }

    public void SetBallCount(int iCount)
    {
        _goBallCount.GetComponent<Text>().text = " " + iCount;
        _goBallCountImg.GetComponent<Image>().enabled = true;
        _goTime.GetComponent<Text>().text = string.Empty;
        _goTimeImg.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// True while the back key and app pause may open the pause screen. OnPause clears it, and
    /// EnableBackButton sets it again two seconds after OnResume.
    /// </summary>
    bool _isBack = true;

    void OnApplicationPause(bool val)
    {
        if (!_isBack)
            return;

        // val is true when the app goes to the background, and the game is then paused with the
        // pause screen loaded.
        if (val)
        {
            NextScreen = "GamePauseUI";

            CRegister._EventManager.Pause();
            UICanvasHandler.Instance.LoadScreen("GamePauseUI");
        }
    }

    public void ActivePitchButton()
    {
        _goPitchBtn.GetComponent<Button>().interactable = true;
    }

    public bool SetPitchBtn(bool val)
    {
        // Stores 1 for true and 0 for false under "PitchBtn" and returns the value passed in.
        if (val == false) 
        { PlayerPrefs.SetInt("PitchBtn", 0); }
        else { PlayerPrefs.SetInt("PitchBtn", 1); }

        return val;
    }

    void OnPitchReady()
    {
        _goPitchBtn.GetComponent<Button>().interactable = true;
        CAdmobHelper.Instance.ShowBannerAds(eAdMobHelperBannerPosition.TOP_CENTER);
    }

    void OnGameOver()
    {
        // When isLoaded is true, the HUD closes into the revive popup and the game state is left
        // unchanged. Otherwise a video ad load starts, the game-over screen follows the close, and
        // the state becomes GameOver.
        if (CAdmobHelper.Instance.isLoaded())
        {   
            UICanvasHandler.Instance.CloseScreen(name, OnScreenClose);
        }
        else
        {
            CAdmobHelper.Instance.LoadVideoAds();
            NextScreen = "GameOverUI";
            UICanvasHandler.Instance.CloseScreen(name, OnScreenDestroy);
            CRegister._GameManager._CurrentState = eGameState.GameOver;
        }        
    }

    void OnScreenClose()
    {
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen("RevivePopUp");
    }

    void OnPause()
    {
        _isBack = false;
        CRegister._GameManager._CurrentState = eGameState.Pause;
    }

    void OnResume()
    {
        CRegister._GameManager._CurrentState = eGameState.Play;
        // The two-second delay stops the back key and app pause from reopening the pause screen
        // right after a resume.
        Invoke("EnableBackButton", 2.0f);
    }

    void OnRetry()
    {
        // Retry only destroys this HUD and loads no other screen from here.
        UICanvasHandler.Instance.CloseScreen(name, DestroyScreen);
    }

    void DestroyScreen()
    { 
        UICanvasHandler.Instance.DestroyScreen(gameObject);    
    }

    void OnDestroy()
    {
        // These removals match the subscriptions in Start, so the event manager keeps no handler
        // of a destroyed HUD.
        CRegister._EventManager.PitchReadyEvent -= OnPitchReady;
        CRegister._EventManager.GameOverEvent -= OnGameOver;
        CRegister._EventManager.ResumeEvent -= OnResume;
        CRegister._EventManager.PauseEvent -= OnPause;
        CRegister._EventManager.RetryEvent -= OnRetry;
    }

    void EnableBackButton()
    {
        _isBack = true;
    }   

    public override void OnKeyPressed()
    {
        if (!mbIsAnimating && _isBack)
        {
            CRegister._EventManager.Pause();
            UICanvasHandler.Instance.LoadScreen("GamePauseUI");
        }
    }
}
