using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every screen. Init joins the screen's buttons to OnButtonCallBack and plays the open
/// animation. Both animations run on unscaled time, so screens open and close while paused.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
    protected bool mbIsAnimating;

    const float ANIMATION_TIME = 0.25f;

    protected void Init()
    {
        foreach (GUIItem item in GetComponentsInChildren<GUIItem>(true))
            item.SetCallBack(this);

        StartCoroutine(Animate(0.0f, 1.0f, null));
    }

    /// <summary>
    /// Plays the close animation, then calls onClosed.
    /// </summary>
    public void Close(System.Action onClosed)
    {
        StartCoroutine(Animate(1.0f, 0.0f, onClosed));
    }

    IEnumerator Animate(float fFrom, float fTo, System.Action onDone)
    {
        mbIsAnimating = true;
        for (float fTime = 0; fTime < ANIMATION_TIME; fTime += Time.unscaledDeltaTime)
        {
            transform.localScale = Vector3.one * Mathf.Lerp(fFrom, fTo, fTime / ANIMATION_TIME);
            yield return null;
        }
        transform.localScale = Vector3.one * fTo;
        mbIsAnimating = false;

        if (onDone != null)
            onDone();
    }

    public virtual void OnButtonCallBack(GUIItem item)
    {
    }

    public virtual void OnKeyPressed()
    {
    }
}
