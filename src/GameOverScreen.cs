/*
 * Game-over screen that reports the score to the leaderboard of the current mode, keeps a best
 * score for each mode in player prefs, and offers Retry or Menu. Each exit sets mSNextScreen
 * before closing. OnScreenClosed then reads it to decide whether to reload gameplay and which
 * screen to load, and it shows an interstitial ad after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : GUIItemsManager
{
    string mSNextScreen;
    public Text _ScoreText;
    public Text _BestScoreText;

    void Start()
    {
        Init();
        Firebase.Analytics.FirebaseAnalytics.LogEvent("GameOverScreen");
        CSocialHandler.Instance.CheckRatePopUp();
        SetScore();
    }

    public override void OnButtonCallBack(GUIItem item)
    {
        if (mbIsAnimating)
            return;

        CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Click, 1);

        if (item.name == "Retry")
        {
            mSNextScreen = "GamePlayHUDUI";
            UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed);
        }
        else if (item.name == "Menu")
        {
            mSNextScreen = "MainMenuUI";
            UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed);
        }
    }

    void OnScreenClosed()
    {
        // Only a retry needs gameplay reloaded; going to the menu skips this.
        if(mSNextScreen == "GamePlayHUDUI")
            CRegister._GameManager.LoadGameplay();

        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen(mSNextScreen);
        CAdmobHelper.Instance.ShowInterstitialAds();
    }

    void SetScore()
    {
        // A mode not listed in the switch keeps this default key and reports no leaderboard score.
        string sBestKey = "PlayerBest";
        int iScore = CRegister._ScoreHandler.GetScore();
        
        switch (CRegister._GameManager._CurrentMode)
        {
            case eMode.DropDead:
               CSocialHandler.Instance.ReportScore(iScore, "LEADERBOARD_ID_DROP_DEAD");
                sBestKey = "PlayerBestDropDead";
                break;
            case eMode.ThreeDown:
                CSocialHandler.Instance.ReportScore(iScore, "LEADERBOARD_ID_THREE_DOWN");
                sBestKey = "PlayerBestThreeDown";
                break;
            case eMode.TimeAttack:
                CSocialHandler.Instance.ReportScore(iScore, "LEADERBOARD_ID_TIME_ATTACK");
                sBestKey = "PlayerBestTimeAttack";
                break;
        }

        int iBest = PlayerPrefs.GetInt(sBestKey);

        _ScoreText.text = "Score: " + iScore.ToString();

        // Ties also write the key. With a best of 40 and a score of 55, the key becomes 55 and
        // both labels show 55.
        if (iBest <= iScore)
        {
            PlayerPrefs.SetInt(sBestKey, iScore);
            _BestScoreText.text = "Best: " + iScore.ToString();
        }
        else
            _BestScoreText.text = "Best: " + iBest.ToString();        
    }

    public override void OnKeyPressed()
    {
        if (!mbIsAnimating)
        {
            // The back key always leads to the main menu, never to a retry.
            mSNextScreen = "MainMenuUI";
            UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed);
        }
    }
}
