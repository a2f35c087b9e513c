/*
 * Settings screen for sound and music mute, sharing, and moving to the main menu or credits. Start
 * brings the toggle visuals in line with the current mute flags. Sound and Music flip both the
 * toggle visual and the matching mute flag. The navigation buttons and the back key set NextScreen
 * and close, and OnScreenClosed then destroys this screen and loads NextScreen. Any button name
 * not matched starts a share.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

/**
* @Desc: Setting screen
*/

public class SettingScreen : GUIItemsManager {

    public Slider _Slider; //music n sfx volume slider
    /// <summary>
    /// Public, so it can hold an inspector value; Cancel closes without setting it and loads
    /// whatever it already holds.
    /// </summary>
    public string NextScreen; //next screen to load

    /// <summary>
    /// Init screen.
    /// </summary>
    void Start()
    {
        Init();
        // A fresh screen's toggles show On; each is put in step with the mute it flips.
        foreach (GUIToggleButton toggle in GetComponentsInChildren<GUIToggleButton>())
            if ((toggle.name == "Sound" ? CSoundManager.Instance.SFXPlayer : CSoundManager.Instance.MusicPlayer).Mute)
                toggle.onNextButton(null);
    }

    public override void OnButtonCallBack(GUIItem item)
    {
        if (mbIsAnimating)
            return;

        CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Click);
        if (item.name == "Cancel")
        {
            // NextScreen is left as it is here, unlike Back and Info.
            UICanvasHandler.Instance.CloseScreen(this.name,OnScreenClosed);
        }
        else if (item.name == "Sound")
        {
            // The visual is flipped with the mute flag so the two stay in step, just as Start set
            // them.
            item.gameObject.GetComponent<GUIToggleButton>().onNextButton(null);
            OnSFX();
        }
        else if (item.name == "Music")
        {
            item.gameObject.GetComponent<GUIToggleButton>().onNextButton(null);
            OnMusic();
        }
        else if (item.name == "Back")
        {
            NextScreen = "MainMenuUI";
            UICanvasHandler.Instance.CloseScreen(this.name, OnScreenClosed);
        }
        else if (item.name == "Info")
        {
            NextScreen = "CreditScreen";
            UICanvasHandler.Instance.CloseScreen(this.name, OnScreenClosed);
        }
        else
        {
            // Every unmatched button name ends here, so a new button needs its own branch above.
            CSocialHandler.Instance.DoShare();
        }
    }

    private void OnScreenClosed()
    {
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen(NextScreen);
    }

    private void OnMusic()
    {
        // Inverts the flag: a muted player (true) becomes unmuted (false), and the other way
        // round.
        if (CSoundManager.Instance.MusicPlayer.Mute)
        {
            CSoundManager.Instance.MusicPlayer.Mute = false;
        }
        else
        {
            CSoundManager.Instance.MusicPlayer.Mute = true;
        }
    }

    private void OnSFX()
    {
        if (CSoundManager.Instance.SFXPlayer.Mute)
        {
            CSoundManager.Instance.SFXPlayer.Mute = false;
        }
        else
        {
            CSoundManager.Instance.SFXPlayer.Mute = true;
        }
    }

    public override void OnKeyPressed()
    {
        // The back key acts exactly like the Back button.
        if (!mbIsAnimating)
        {
            NextScreen = "MainMenuUI";
            UICanvasHandler.Instance.CloseScreen(this.name, OnScreenClosed);
        }
    }
}
