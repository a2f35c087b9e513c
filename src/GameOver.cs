/*
 * Game-over panel that finds the ball manager by its clone name and reads its mode and score. It
 * saves a high score for each mode and sends the replay and home buttons to the ball manager
 * before loading the next UI screen. Escape acts like replay. A rating counter in player prefs is
 * raised shortly after start.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class GameOver : MonoBehaviour {

    GameObject mgoBallManager;
    public GameObject _goBestScore, _goScore;
    int iMode;

    // Use this for initialization
    void Start ()
    {
        FirebaseAnalytics.LogEvent("GameOver");
        gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCamera").GetComponent<Camera>();
        mgoBallManager = GameObject.Find("BallManager(Clone)");
        // The mode has to be read before SetScore, because the high-score key is built from it.
        iMode = mgoBallManager.GetComponent<ScoreHandler>().GetMode();
        SetScore(mgoBallManager.GetComponent<ScoreHandler>().GetScore());
        Invoke("AccessAfterDelay", 0.1f);
    }

    void AccessAfterDelay()
    {
        // RateCount goes up by one per game over and wraps to 0 when it reaches 5, so from 3 it
        // goes to 4 and then to 0.
        PlayerPrefs.SetInt("RateCount", PlayerPrefs.GetInt("RateCount") + 1);
        if (PlayerPrefs.GetInt("RateCount") >= 5)
        {
            PlayerPrefs.SetInt("RateCount", 0);
        }

        mgoBallManager = GameObject.Find("BallManager(Clone)");
    }


    public void SetScore(int iScore)
    {
        // The key is "HighScore" plus the mode number, so mode 2 uses "HighScore2". An equal score
        // does not rewrite it, and the Best label always shows the stored value.
        if (iScore > PlayerPrefs.GetInt("HighScore" + iMode))
            PlayerPrefs.SetInt("HighScore" + iMode, iScore);

        _goScore.GetComponent<Text>().text = "Score: " + iScore;
        _goBestScore.GetComponent<Text>().text = "Best: " + PlayerPrefs.GetInt("HighScore" + iMode);
    }

    public void OnBtnClicked(GameObject goButton)
    {
        if (goButton.name == "ReplayBtn")
        {
            CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Click);
            mgoBallManager.GetComponent<BallManager>().OnReplayBtnClick();
            UICanvasHandler.Instance.LoadScreen("GamePlayHUDUI");
        }
        else if (goButton.name == "HomeBtn")
        {
            CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Click);
            mgoBallManager.GetComponent<BallManager>().OnHomeBtnClick();
            UICanvasHandler.Instance.LoadScreen("MainMenuUI");
        }
    }

    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            mgoBallManager.GetComponent<BallManager>().OnReplayBtnClick();
            UICanvasHandler.Instance.LoadScreen("GamePlayHUDUI");
        }
    }

}
