using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen button. Its click is handed to the screen that joined it.
/// </summary>
public class GUIItem : MonoBehaviour
{
    public void SetCallBack(GUIItemsManager screen)
    {
        GetComponent<Button>().onClick.AddListener(() => screen.OnButtonCallBack(this));
    }
}
