/*
 * Offers a revive after a loss in exchange for a rewarded video. Start picks the offer text by
 * game mode. WatchVideo hands VideoReward to CAdmobHelper as the callback; any other button or the
 * back key closes the screen, and LoadGameover then shows the game over screen. VideoReward, once
 * called, always closes toward the gameplay HUD.
 */
using UnityEngine;
using UnityEngine.UI;
/**
* @Desc: Revive screen
*/

public class ReviveScreen : GUIItemsManager {

    public Text _RewardInfo; //reward info text

    /// <summary>
    /// Init text and handle animation
    /// </summary>
    void Start()
    {
        Init();
        // TimeAttack offers extra seconds; every other mode gets the extra-chance text.
        if (CRegister._GameManager._CurrentMode == eMode.TimeAttack)
            _RewardInfo.text = "Watch video and get extra 15 seconds";
        else _RewardInfo.text = "Watch video and get extra chance";
    }

    public override void OnButtonCallBack(GUIItem item)
    {
        if (mbIsAnimating)
            return;
            
        if (item.name == "WatchVideo")
        {
            CAdmobHelper.Instance.ShowRewardedAd(VideoReward);
        }
        else UICanvasHandler.Instance.CloseScreen(this.name,LoadGameover);
    }

    /// <summary>
    /// The popup is destroyed before the next screen is loaded, so the two are never both up.
    /// </summary>
    private void LoadGameover()
    {
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen("GameOverUI");
    }

    /// <summary>
    /// With amount 0 or less no VideoCompleted event fires, but the screen still closes to the HUD
    /// rather than to game over.
    /// </summary>
    private void VideoReward(int amount)
    {
        if (amount > 0)
        {
            switch (CRegister._GameManager._CurrentMode)
            {
                case eMode.ThreeDown:    
                case eMode.TimeAttack:
                    break;
                case eMode.DropDead:
                    break;
            }
            CRegister._EventManager.VideoCompleted();
        }
        UICanvasHandler.Instance.CloseScreen(this.name, OnScreenClosed);
    }

    private void OnScreenClosed()
    {
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen("GamePlayHUDUI");
    }

    public override void OnKeyPressed()
    {
        if(!mbIsAnimating)
        UICanvasHandler.Instance.CloseScreen(this.name, LoadGameover);
    }
}
