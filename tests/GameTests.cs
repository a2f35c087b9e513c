/*
 * Plays the game end to end under xUnit, one fresh world per test, and checks what a player would
 * see: open screens, HUD text, saved preferences and lines the game writes to the console. Console
 * output is captured into a buffer for the life of each test instance. Heard drains that buffer,
 * so each assertion sees only what was written since the previous drain. Boot and Play bring the
 * world to the main menu or into a chosen mode. Swing and Strikes chain clicks, swipes and timed
 * runs into a pitch outcome for the tests to build on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each part of the game, driven from the start as a player drives it: scenes, clicks, keys, swipes and waits.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects everything the game prints while this test runs; Heard reads it and empties it.
    /// </summary>
    readonly StringWriter mHeard = new StringWriter();
    /// <summary>
    /// Kept so Dispose can put the real console back once the test ends.
    /// </summary>
    readonly TextWriter mOut = Console.Out;

    public GameTests()
    {
        // xUnit builds a new instance for every test, so each test starts with an empty buffer.
        Console.SetOut(mHeard);
    }

    public void Dispose()
    {
        Console.SetOut(mOut);
    }

    /// <summary>
    /// A new world: the title scene, run until the main menu is open.
    /// </summary>
    void Boot(float seconds = 3, int seed = 1)
    {
        // The reset must come before seeding and loading so the random pitches replay the same way
        // for the same seed.
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        SceneManager.LoadScene("TitleScene");
        Engine.Run(seconds);
        // Drops the boot output so a test's first Heard holds only what happens afterwards.
        Heard();
    }

    void Play(string mode, int seed = 1)
    {
        Boot(3, seed);
        // The mode is chosen by clicking its menu button by name, then one second is run so the
        // gameplay HUD and ball manager can appear.
        Program.Click(mode);
        Engine.Run(1);
    }

    string Heard()
    {
        string sHeard = mHeard.ToString();
        // Clearing the builder in place keeps the same writer installed on Console.
        mHeard.GetStringBuilder().Clear();
        return sHeard;
    }

    static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    static bool IsOpen(string name) { return GameObject.Find(name) != null; }
    static Button ButtonOf(string name) { return GameObject.Find(name).GetComponent<Button>(); }

    /// <summary>
    /// Pitches, then swipes after the delay, and waits for the ball to land and the next pitch.
    /// </summary>
    void Swing(float fDelay, float x2, float fSeconds)
    {
        Program.Click("Pitch");
        Engine.Run(fDelay);
        // A straight swipe, ending at the starting x of 640, starts at a second coordinate of 300;
        // any angled swipe starts at 400. All of them end at 700.
        Program.Swipe(640, x2 == 640 ? 300 : 400, x2, 700, fSeconds);
    }

    [Fact]
    public void Start_TitleTurnsThenMenuOpensWithMusicAndDefaultsOnce()
    {
        Boot(1);
        Assert.True(IsOpen("TitleLoadingUI"));
        // After one second the camera has already turned past 9 degrees about y while the loading
        // screen is still up.
        Assert.True(Camera.main.transform.eulerAngles.y > 9);
        Engine.Run(2);
        Assert.False(IsOpen("TitleLoadingUI"));
        Assert.True(IsOpen("MainMenuUI") && IsOpen("GameManager"));
        Assert.Contains("sound Music_MainMenu (loop)", Heard());
        // A first boot stores 3 under RateCount.
        Assert.Equal(3, PlayerPrefs.GetInt("RateCount"));

        // Setting 1 and returning from Settings must leave it at 1, so the default is written only
        // on the first boot.
        PlayerPrefs.SetInt("RateCount", 1);
        Program.Click("Settings");
        Engine.Run(1);
        Program.Click("Back");
        Engine.Run(1);
        Assert.True(IsOpen("MainMenuUI"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateCount"));
    }

    [Fact]
    public void MainMenu_SparksTakeTurnsLinksAndQuitDialog()
    {
        Boot();
        Engine.Run(0.5f);
        Assert.True(IsOpen("Spark1"));
        Engine.Run(2);
        Assert.True(IsOpen("Spark2") && !IsOpen("Spark1"));
        // Waits at most 600 frames for Spark1 to come back; an alpha of 0 at that point shows it
        // returns fully transparent.
        for (int i = 0; i < 600 && !IsOpen("Spark1"); i++)
            Engine.Frame();
        Assert.Equal(0, GameObject.Find("Spark1").GetComponent<Image>().color.a);

        Program.Click("MoreGames");
        Program.Click("LeaderBoard");
        string sHeard = Heard();
        Assert.Contains("open URL https://", sHeard);
        Assert.Contains("leaderboard shown", sHeard);

        Program.Key(KeyCode.Escape);
        Assert.Contains("Quit Application", Heard());
        Program.Click("NO");
        Engine.Run(0.5f);
        // Answering NO must close the dialog without quitting; the second Escape then reopens it
        // for YES.
        Assert.False(Engine.Quit || IsOpen("NO"));
        Assert.True(IsOpen("MainMenuUI"));
        Program.Key(KeyCode.Escape);
        Program.Click("YES");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void ModeChoice_LoadsGameplayAndHudForEachMode()
    {
        // Each tuple holds the mode button, the HUD field that counts down for that mode, and its
        // starting text. Ball counts carry a leading space and time does not.
        foreach (var mode in new[] { ("DropDead", "BallCount", " 1"), ("ThumpyThree", "BallCount", " 3"), ("LastOneMinute", "Time", "60") })
        {
            Play(mode.Item1);
            Assert.True(IsOpen("GamePlayHUDUI") && IsOpen("BallManager(Clone)"));
            Assert.Equal("0", TextOf("Score"));
            Assert.Equal(mode.Item3, TextOf(mode.Item2));
            Assert.Contains("sound Music_BG (loop)", Heard());
            // Music volume is compared to 0.2 to three decimal places.
            Assert.Equal(0.2f, CSoundManager.Instance.MusicPlayer.Volume, 3);
        }
    }

    [Fact]
    public void Pitch_ButtonAndSpaceThrowBallsOfThreeKinds()
    {
        Play("ThumpyThree");
        Program.Click("Pitch");
        Assert.False(ButtonOf("Pitch").interactable);
        Assert.True(IsOpen("Ball(Clone)"));
        Engine.Run(4);
        Assert.True(ButtonOf("Pitch").interactable);
        Assert.Contains("ad banner TOP_CENTER", Heard());

        // The query is lazy: each element is produced only when the assertion enumerates it,
        // pressing Space, running one frame and reading the newest ball's z speed. Under seed 1,
        // twelve pitches must give exactly the three speeds, sorted from -100 to -55.
        var speeds = Enumerable.Range(0, 12).Select(i =>
        {
            Program.Key(KeyCode.Space);
            Engine.Frame();
            return GameObject.Find("BallManager(Clone)").GetComponentsInChildren<Rigidbody>().Last().velocity.z;
        });
        Assert.Equal(new[] { -100f, -65f, -55f }, speeds.Distinct().OrderBy(z => z));
    }

    [Fact]
    public void Swing_HitFliesScoresByDistanceWithCameraFollowing()
    {
        Play("ThumpyThree");
        Swing(0, 640, 1.5f);
        Assert.Contains("sound SFX_Bathit", Heard());
        // -10 is the resting camera z checked at the end; the highest z over 60 frames must pass 0
        // for the camera to count as following the ball.
        float fCameraZ = -10;
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            fCameraZ = Math.Max(fCameraZ, Camera.main.transform.position.z);
        }
        Assert.True(fCameraZ > 0);
        Engine.Run(3);
        int iScore = CRegister._ScoreHandler.GetScore();
        Assert.True(iScore > 50);
        // The floating label shows the same distance that was scored, with a plus sign, for
        // example "+73" for 73.
        Assert.Equal("+" + iScore, GameObject.Find("Distance(Clone)").GetComponent<TextMesh>().text);
        Assert.Equal(iScore.ToString(), TextOf("Score"));
        // A hit leaves the ball count at three.
        Assert.Equal(" 3", TextOf("BallCount"));
        Assert.Equal(-10, Camera.main.transform.position.z);
    }

    [Fact]
    public void Swing_HomeRunPastSixHundredTwentyAndGlassOnTheBuilding()
    {
        Play("ThumpyThree");
        // A late swipe to x 900 is expected to clear 620 and show the home-run banner instead of
        // the distance label.
        Swing(0.6f, 900, 0.4f);
        Engine.Run(8);
        Assert.Contains("sound SFX_HomeRun", Heard());
        Assert.True(CRegister._ScoreHandler.GetScore() > 620);
        Assert.True(IsOpen("HomeRun(Clone)") && !IsOpen("Distance(Clone)"));

        Play("ThumpyThree");
        // The same timing swiped toward 400 is expected to break glass on the building, still
        // scoring, and show no distance label.
        Swing(0.6f, 400, 0.4f);
        Engine.Run(8);
        Assert.Contains("sound SFX_GlassBreak", Heard());
        Assert.True(CRegister._ScoreHandler.GetScore() > 0);
        Assert.False(IsOpen("Distance(Clone)"));
    }

    [Fact]
    public void Strike_CostsABallAndTheLastEndsTheRound()
    {
        Play("ThumpyThree");
        // No swipe follows, so four seconds later the pitch counts as a strike and costs one ball.
        Program.Click("Pitch");
        Engine.Run(4);
        Assert.Contains("sound SFX_Strike", Heard());
        Assert.True(IsOpen("Strike(Clone)"));
        Assert.Equal(" 2", TextOf("BallCount"));
        for (int i = 0; i < 2; i++)
        {
            Program.Click("Pitch");
            Engine.Run(4);
        }
        Assert.True(IsOpen("GameOverUI"));
        Assert.Equal(eGameState.GameOver, CRegister._GameManager._CurrentState);
    }

    [Fact]
    public void Targets_MultiplyTheHitAndBreak()
    {
        Play("ThumpyThree");
        Vector3 vScale = GameObject.Find("3X").transform.localScale;
        // Reading the target's scale before and just after the swipe shows the 3X target
        // animating.
        Swing(0.3f, 640, 0.6f);
        Assert.NotEqual(vScale, GameObject.Find("3X").transform.localScale);
        Engine.Run(8);
        string sHeard = Heard();
        Assert.Contains("sound SFX_GlassBreak", sHeard);
        Assert.Contains("2X", sHeard);
        Assert.False(IsOpen("Target2"));
        Assert.True(IsOpen("GrandSlam(Clone)") && IsOpen("BlastPowerUp(Clone)"));
        string sDistance = GameObject.Find("Distance(Clone)").GetComponent<TextMesh>().text;
        // Substring(1) drops the leading plus. A label of "+80" must leave a score of 160, because
        // the ball broke the 2X target.
        Assert.Equal(2 * int.Parse(sDistance.Substring(1)), CRegister._ScoreHandler.GetScore());
    }

    [Fact]
    public void TimeAttack_CountsDownOnlyWhilePlayingThenEnds()
    {
        Play("LastOneMinute");
        Engine.Run(5);
        // Five seconds from 60 leaves 55; the three paused seconds must not lower it.
        Assert.Equal("55", TextOf("Time"));
        Program.Click("Pause");
        Engine.Run(3);
        Assert.Equal("55", TextOf("Time"));
        Program.Click("Resume");
        // 56 more seconds passes the 55 left, by one second, so the timer runs out.
        Engine.Run(56);
        Assert.True(IsOpen("GameOverUI"));
    }

    [Fact]
    public void Pause_StopsTimeFromButtonBackKeyAndBackground()
    {
        Play("ThumpyThree");
        Program.Click("Pause");
        Engine.Run(0.5f);
        Assert.True(IsOpen("GamePauseUI"));
        // A time scale of 0 is how the pause freezes play.
        Assert.Equal(0, Time.timeScale);
        Program.Click("Resume");
        Engine.Run(2.5f);
        Assert.False(IsOpen("GamePauseUI"));
        Assert.Equal(1, Time.timeScale);

        Program.Key(KeyCode.Escape);
        Engine.Run(0.5f);
        Assert.True(IsOpen("GamePauseUI") && Time.timeScale == 0);
        Program.Key(KeyCode.Escape);
        Engine.Run(2.5f);
        Assert.False(IsOpen("GamePauseUI"));

        // Sending the app to the background must pause it the same way the button and Escape do.
        Program.Background();
        Engine.Run(0.5f);
        Assert.True(IsOpen("GamePauseUI") && Time.timeScale == 0);
        GameObject goOldBalls = GameObject.Find("BallManager(Clone)");
        Program.Click("Retry");
        Engine.Run(1);
        Assert.True(IsOpen("GamePlayHUDUI") && !IsOpen("GamePauseUI") && Time.timeScale == 1);
        // Unity compares a destroyed object equal to null, so the old ball manager is gone and a
        // new one has been made.
        Assert.True(goOldBalls == null && IsOpen("BallManager(Clone)"));

        Program.Click("Pause");
        Engine.Run(0.5f);
        Program.Click("Menu");
        Engine.Run(1);
        Assert.True(IsOpen("MainMenuUI") && !IsOpen("GamePlayHUDUI"));
    }

    [Fact]
    public void Revive_WatchingGivesABallAndDecliningEndsTheRound()
    {
        // The first round is lost and retried; the revive offer is expected on the second loss.
        Play("DropDead");
        Program.Click("Pitch");
        Engine.Run(4);
        Program.Click("Retry");
        Engine.Run(1);
        Program.Click("Pitch");
        Engine.Run(4);
        Assert.Equal("Watch video and get extra chance", TextOf("RewardInfo"));
        int iGrants = 0;
        // Counts VideoWatched raises so the test can prove a watched video grants exactly once.
        CRegister._EventManager.VideoWatched += () => iGrants++;
        Program.Click("WatchVideo");
        Engine.Run(1);
        Assert.Equal(1, iGrants);
        Assert.True(IsOpen("GamePlayHUDUI") && !IsOpen("RevivePopUp"));
        Assert.Equal(" 1", TextOf("BallCount"));
        Program.Click("Pitch");
        Engine.Run(4);
        // After the granted ball is struck out the round ends with no second offer.
        Assert.True(IsOpen("GameOverUI"));

        Program.Click("Retry");
        Engine.Run(1);
        Program.Click("Pitch");
        Engine.Run(4);
        // Closing the offer instead of watching goes straight to the game-over screen.
        Program.Click("Close");
        Engine.Run(1);
        Assert.True(IsOpen("GameOverUI") && !IsOpen("RevivePopUp"));
    }

    [Fact]
    public void GameOverScreen_ShowsBestReportsAndRetriesOrLeaves()
    {
        Play("ThumpyThree");
        Swing(0, 640, 1.5f);
        Engine.Run(4);
        int iScore = CRegister._ScoreHandler.GetScore();
        Strikes(3);
        Assert.Equal("Score: " + iScore, TextOf("Score"));
        Assert.Equal("Best: " + iScore, TextOf("Best"));
        // The best equals the score because this is the first ThumpyThree round, and the score is
        // reported to the three-ball leaderboard.
        Assert.Contains("leaderboard LEADERBOARD_ID_THREE_DOWN reported " + iScore, Heard());

        Program.Click("Retry");
        Engine.Run(1);
        Assert.True(IsOpen("GamePlayHUDUI"));
        Assert.Equal(" 3", TextOf("BallCount"));
        Assert.Contains("ad interstitial", Heard());
        Strikes(3);
        Program.Click("Close");
        Engine.Run(1);
        // A scoreless second round shows 0 but keeps the earlier best.
        Assert.Equal("Score: 0", TextOf("Score"));
        Assert.Equal("Best: " + iScore, TextOf("Best"));
        Program.Key(KeyCode.Escape);
        Engine.Run(1);
        Assert.True(IsOpen("MainMenuUI"));
    }

    [Fact]
    public void Settings_TogglesMuteAndLeadsToCreditsAndBack()
    {
        Boot();
        Program.Click("Settings");
        Engine.Run(1);
        Program.Click("Sound");
        Program.Click("Music");
        Assert.True(CSoundManager.Instance.SFXPlayer.Mute && CSoundManager.Instance.MusicPlayer.Mute);
        Assert.True(IsOpen("Off") && !IsOpen("On"));
        // Drains the click output so Share's output can be matched exactly.
        Heard();
        Program.Click("Share");
        Assert.Equal("share", Heard().Trim());
        Program.Click("Music");
        Assert.False(CSoundManager.Instance.MusicPlayer.Mute);

        Program.Click("Info");
        Engine.Run(1);
        Assert.True(IsOpen("CreditScreen"));
        Program.Click("Close");
        Engine.Run(1);
        Program.Key(KeyCode.Escape);
        Engine.Run(1);
        Assert.True(IsOpen("MainMenuUI"));

        Program.Click("Settings");
        Engine.Run(1);
        // Reopened settings still show Sound switched off while Music is back on.
        Assert.Equal("Sound", GameObject.Find("Off").transform.parent.name);
        Program.Click("Cancel");
        Engine.Run(1);
        Assert.True(IsOpen("MainMenuUI"));
    }

    [Fact]
    public void Credits_ScrollUpAndReturnToSettings()
    {
        Boot();
        Program.Click("Settings");
        Engine.Run(1);
        Program.Click("Info");
        Engine.Run(1);
        float fY = GameObject.Find("Content").transform.position.y;
        Engine.Run(1);
        // One second of credits raises the content by 50 units, checked to one decimal place.
        Assert.Equal(fY + 50, GameObject.Find("Content").transform.position.y, 1);
        Program.Key(KeyCode.Escape);
        Engine.Run(1);
        Assert.True(IsOpen("Settings") && !IsOpen("CreditScreen"));
    }

    [Fact]
    public void OlderGameOverCanvas_ShowsBestCountsAndReplaysOrGoesHome()
    {
        Play("DropDead");
        CRegister._ScoreHandler.AddScore(250);
        // Building the canvas must reset a stored 4 to 0.
        PlayerPrefs.SetInt("RateCount", 4);
        GameOver over = GameOverCanvas();
        Assert.Equal("Score: 250", over._goScore.GetComponent<Text>().text);
        Assert.Equal("Best: 250", over._goBestScore.GetComponent<Text>().text);
        Assert.Equal(0, PlayerPrefs.GetInt("RateCount"));
        over.SetScore(100);
        // A lower score passed to SetScore does not replace a higher best.
        Assert.Equal("Best: 250", over._goBestScore.GetComponent<Text>().text);

        Program.Key(KeyCode.Escape);
        Assert.Contains("sv", Heard());
        Object.Destroy(over.gameObject);
        over = GameOverCanvas();
        Program.Click("ReplayBtn");
        // Carriage returns are removed so the click sound and the following line compare the same
        // on any newline style.
        Assert.Contains("sound SFX_Click\nsv", Heard().Replace("\r", ""));
        Engine.Run(1);
        Assert.True(IsOpen("GamePlayHUDUI"));
        Object.Destroy(over.gameObject);
        GameOverCanvas();
        Program.Click("HomeBtn");
        Engine.Run(1);
        // Going home must also remove the gameplay handler clone.
        Assert.True(IsOpen("MainMenuUI") && !IsOpen("GameplayHandler(Clone)"));
    }

    GameOver GameOverCanvas()
    {
        // The half-second run lets the canvas settle, and the drain leaves later assertions only
        // the output that follows.
        GameOver over = Scenes.BuildGameOverCanvas();
        Engine.Run(0.5f);
        Heard();
        return over;
    }

    [Fact]
    public void Scenery_CarLoopsBetweenEndsAndStandsFitTheScreen()
    {
        Boot();
        Assert.Equal(4, GameObject.Find("Stands").transform.localScale.x, 2);
        Assert.Equal(400, GameObject.Find("Stands").transform.position.x, 1);
        Transform car = GameObject.Find("Car").transform;
        float fX = car.position.x;
        Engine.Frame();
        Assert.True(car.position.x > fX);
        Engine.Run(1.5f);
        // After 1.5 seconds of moving right, the car is back left of 0 but no further than 50
        // units past -1200, so it looped between the two ends.
        Assert.True(car.position.x < 0 && car.position.x > -1200 - 50);
    }

    void Strikes(int iCount)
    {
        for (int i = 0; i < iCount; i++)
        {
            Program.Click("Pitch");
            // Four seconds lets an unswung ball pass for a strike; the extra second afterwards
            // gives any end screen time to open.
            Engine.Run(4);
        }
        Engine.Run(1);
    }

    [Fact]
    public void Rules_BallsAreLostOnlyInBallModesAndTheRoundEndsOnce()
    {
        Play("LastOneMinute");
        Strikes(1);
        Assert.Contains("sound SFX_Strike", Heard());
        // In the timed mode a strike plays its sound but costs nothing, and the round goes on.
        Assert.True(IsOpen("GamePlayHUDUI"));
        Assert.Equal(eGameState.Play, CRegister._GameManager._CurrentState);

        Play("ThumpyThree");
        int iRoundsOver = 0;
        CRegister._EventManager.GameOverEvent += () => iRoundsOver++;
        for (int i = 0; i < 4; i++)
            CRegister._ScoreHandler.BallMissed();
        Assert.Equal(1, iRoundsOver);
    }

    [Fact]
    public void Rules_BestScoreIsKeptPerMode()
    {
        Play("DropDead");
        CRegister._ScoreHandler.AddScore(300);
        Strikes(1);
        Assert.Equal("Best: 300", TextOf("Best"));

        Program.Click("Menu");
        Engine.Run(1);
        Program.Click("ThumpyThree");
        Engine.Run(1);
        CRegister._ScoreHandler.AddScore(100);
        Strikes(3);
        Program.Click("Close");
        Engine.Run(1);
        Assert.Equal("Best: 100", TextOf("Best"));
        // The DropDead best stays stored under its own key while ThumpyThree keeps 100.
        Assert.Equal(300, PlayerPrefs.GetInt("PlayerBestDropDead"));
    }

    [Fact]
    public void Rules_ReviveInTimeAttackSetsFifteenSeconds()
    {
        Play("LastOneMinute");
        // Loads a rewarded video first so the offer can be taken when time runs out.
        CAdmobHelper.Instance.LoadVideoAds();
        Engine.Run(60);
        Assert.Equal("Watch video and get extra 15 seconds", TextOf("RewardInfo"));
        Program.Click("WatchVideo");
        Engine.Run(3);
        // Three seconds after the 15 are added, the timer shows 12 or 13, allowing for rounding.
        Assert.InRange(int.Parse(TextOf("Time")), 12, 13);
        Engine.Run(15);
        Assert.True(IsOpen("GameOverUI"));
    }
}
