using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/**
* @Desc: Splash Screen
*/

public class TitleLoadingScreen : GUIItemsManager {

	void Start () {
        Init();
        // Invoke finds OnLevelLoad by its string name, so renaming the method silently stops the
        // load after 2 seconds.
        Invoke("OnLevelLoad", 2f);
	}

    /// <summary>
    /// Load Next level
    /// </summary>
    void OnLevelLoad()
    {
        SceneManager.LoadScene("GameScene");
        // LoadScene finishes on the next frame, so this close call still runs in the current
        // scene.
        UICanvasHandler.Instance.CloseScreen(this.name, OnScreenClosed); //close screen
    }

    /// <summary>
    /// Close screen
    /// </summary>
    private void OnScreenClosed()
    {
        UICanvasHandler.Instance.DestroyScreen(this.gameObject);
        UICanvasHandler.Instance.LoadScreen("MainMenuUI");
    }
}
