/*
 * Shows credits text that scrolls upward every frame and goes back to the Settings screen when a
 * button or the back key closes it. Both close paths hand OnScreenClosed to CloseScreen, and it
 * destroys this screen before loading Settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditScreen : GUIItemsManager
{
    public Text _Content;
    public float _AutoSpeed;

    float mfwaittime = 1;
    Vector3 mvContentpos;

    void Start()
    {
        Init();
    }

    public override void OnButtonCallBack(GUIItem item)
    {
        if (mbIsAnimating)
            return;

        CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Click);
        UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed);
    }

    void OnScreenClosed()
    {
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen("Settings");
    }

    void Update()
    {
        mvContentpos = _Content.GetComponent<RectTransform>().position;
        // Moves the text up by _AutoSpeed units per second; at an _AutoSpeed of 50 and a 0.02s
        // frame, the text rises 1 unit.
        mvContentpos.Set(mvContentpos.x, mvContentpos.y + Time.deltaTime * _AutoSpeed, mvContentpos.z);
        _Content.GetComponent<RectTransform>().position = mvContentpos;
    }

    public override void OnKeyPressed()
    {
         if (!mbIsAnimating)
            UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed);
    }
}
