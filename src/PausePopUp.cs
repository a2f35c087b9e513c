/*
 * Drives the pause popup: its Resume, Retry and Menu buttons and the back key each close the
 * screen and pass OnScreenDestroy as the close callback. Resume and the back key put the game back
 * into Play first. Retry and Menu instead call Retry and unload gameplay, leaving the state
 * unchanged. OnScreenDestroy then reads the game state, and NextScreen, to decide what to load
 * next.
 */
using UnityEngine;
/**
* @Desc: Pause Popup screen
*/

public class PausePopUp : GUIItemsManager {

    private GameObject mgoBallManager;
    /// <summary>
    /// Only the Menu button sets this; OnScreenDestroy compares it to choose the main menu over the
    /// HUD.
    /// </summary>
    private string NextScreen;

	void Start () {
        Init();
        mgoBallManager = GameObject.Find("BallManager(Clone)");
	}

    public override void OnButtonCallBack(GUIItem item)
    {
        // Taps during the open or close animation are dropped, so a screen can't be closed twice.
        if (mbIsAnimating)
            return;

        CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Click);
        if (item.name == "Resume")
        {
            CRegister._EventManager.Resume();
            // Setting Play before closing makes OnScreenDestroy skip the reload and only destroy
            // the popup.
            CRegister._GameManager._CurrentState = eGameState.Play;
            UICanvasHandler.Instance.CloseScreen(this.name,OnScreenDestroy);
        }
        else if (item.name == "Retry")
        {
            CRegister._EventManager.Retry();
            CRegister._GameManager.UnloadGameplayHandler();
            UICanvasHandler.Instance.CloseScreen(this.name, OnScreenDestroy);
        }
        else if (item.name == "Menu")
        {
            CRegister._EventManager.Retry();
            CRegister._GameManager.UnloadGameplayHandler();
            NextScreen = "MainMenuUI";
            UICanvasHandler.Instance.CloseScreen(this.name, OnScreenDestroy);
            
        }
    }

    private void OnScreenDestroy()
    {
        // Not Play means Retry or Menu was chosen: gameplay is loaded again, and then the main
        // menu or the HUD.
        if (CRegister._GameManager._CurrentState != eGameState.Play)
        {
            CRegister._GameManager.LoadGameplay();
            if(NextScreen == "MainMenuUI"){
                UICanvasHandler.Instance.LoadScreen(NextScreen);
            }
            else
            UICanvasHandler.Instance.LoadScreen("GamePlayHUDUI");
        }
        UICanvasHandler.Instance.DestroyScreen(this.gameObject);
    }

    public override void OnKeyPressed()
    {
        if (!mbIsAnimating)
        {
            CRegister._EventManager.Resume();
            CRegister._GameManager._CurrentState = eGameState.Play;
            UICanvasHandler.Instance.CloseScreen(this.name, OnScreenDestroy);
        }
    }
}
