/*
 * Main menu that restarts the menu music at full volume, sets default settings on first launch,
 * and cycles a row of spark effects every two seconds. Mode buttons set the game mode, close the
 * menu and load gameplay. The close callback stops the sparks, destroys the menu and loads
 * NextScreen at most once. Escape opens a native quit dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : GUIItemsManager
{
    public GameObject _goSoundOn, _goSoundOff, _goSfxOn, _goSfxOff;
    public SparkEffect[] _Effect;
    int miIndex;
    int iQuit = 0;

    string NextScreen;
    bool mbisLoaded;

    void Start()
    {
        Init();
        Time.timeScale = 1;

        CSoundManager.Instance.MusicPlayer.Volume = 1;
        CSoundManager.Instance.MusicPlayer.Play(Common.Music_MainMenu);

        // Runs until FirstTime is 1: sound and effects start on, and RateCount starts at 3.
        if (PlayerPrefs.GetInt("FirstTime") != 1)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Sfx", 1);
            PlayerPrefs.SetInt("RateCount", 3);
        }

        // The first call comes after 1s, then one every 2s until OnScreenDestroy cancels it.
        InvokeRepeating("SparkEffect", 1.0f, 2.0f);
    }

    /// <summary>
    /// Turns on the effect at miIndex and turns off the one before it, wrapping at both ends. With
    /// three effects, index 0 lights 0 and hides 2, index 1 lights 1 and hides 0, and index 2
    /// lights 2, hides 1 and goes back to 0.
    /// </summary>
    void SparkEffect()
    {
        if (miIndex == 0)
        {
            _Effect[miIndex].gameObject.SetActive(true);
            _Effect[(_Effect.Length - 1)].gameObject.SetActive(false);
            miIndex += 1;
        }
        else if (miIndex == (_Effect.Length - 1))
        {
            _Effect[miIndex].gameObject.SetActive(true);
            _Effect[miIndex - 1].gameObject.SetActive(false);
            miIndex = 0;
        }
        else
        {
            _Effect[miIndex].gameObject.SetActive(true);
            _Effect[miIndex - 1].gameObject.SetActive(false);
            miIndex += 1;
        }
    }

    public override void OnButtonCallBack(GUIItem item)
    {
        CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Click);

        if (item.name == "DropDead")
        {
            NextScreen = "GamePlayHUDUI";
            UICanvasHandler.Instance.CloseScreen(name, OnScreenDestroy);
            CRegister._GameManager._CurrentMode = eMode.DropDead;
            CRegister._GameManager.LoadGameplay();
        }
        else if(item.name == "ThumpyThree")
        {
            NextScreen = "GamePlayHUDUI";
            UICanvasHandler.Instance.CloseScreen(name, OnScreenDestroy);
            CRegister._GameManager._CurrentMode = eMode.ThreeDown;
            CRegister._GameManager.LoadGameplay();
        }
        else if (item.name == "LastOneMinute")
        {
            NextScreen = "GamePlayHUDUI";
            CRegister._GameManager._CurrentMode = eMode.TimeAttack;
            UICanvasHandler.Instance.CloseScreen(name, OnScreenDestroy);
            CRegister._GameManager.LoadGameplay();
        }
        else if (item.name == "Settings")
        {
            NextScreen = "Settings";            
            UICanvasHandler.Instance.CloseScreen(name, OnScreenDestroy);
        }
        else if(item.name == "LeaderBoard")
        {
            CSocialHandler.Instance.ShowLeaderboardUI();
        }        
        else if(item.name == "MoreGames")
        {
            Application.OpenURL("https://www.amazon.co.uk/s?ie=UTF8&field-brandtextbin=Example%20Games%20Studio&index=mobile-apps&search-type=ss");
        }
    }

    void OnScreenDestroy()
    {
        CancelInvoke("SparkEffect");
        UICanvasHandler.Instance.DestroyScreen(gameObject);

        // mbisLoaded makes any later call of this callback only destroy the menu, without loading
        // another screen.
        if (mbisLoaded == false)
        {
            UICanvasHandler.Instance.LoadScreen(NextScreen);
        }


        mbisLoaded = true;
    }

    void Update()
    { 
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Each Escape press builds a new dialog; YES quits the app and NO does nothing.
            AndroidNativeDialogueData dialogueData = new AndroidNativeDialogueData();
            dialogueData._Title = "Quit Application";
            dialogueData._Message = "Are you sure you want to quit ?";
            dialogueData._ButtonPositive = "YES";
            dialogueData._ButtonNegative = "NO";
            dialogueData._PositiveResponse = OnQuit;
            dialogueData._NegativeResponse = OnDontQuit;
            AndroidNativeDialogue.CreateNewDialogue(dialogueData);
        }
    }

    void OnQuit()
    {
        Application.Quit();
    }

    void OnDontQuit()
    { }
}
