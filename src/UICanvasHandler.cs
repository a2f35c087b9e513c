using UnityEngine;

/// <summary>
/// The canvas that holds the open screens. It is kept across scene loads, because the title screen
/// closes after GameScene has loaded. The back key goes to the screen on top.
/// </summary>
public class UICanvasHandler : MonoBehaviour
{
    public static UICanvasHandler Instance;

    public GameObject[] _Screens;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The copy is named after the prefab, because screens close themselves by their own name.
    /// </summary>
    public void LoadScreen(string name)
    {
        foreach (GameObject goScreen in _Screens)
        {
            if (goScreen.name == name)
            {
                GameObject goCopy = Instantiate(goScreen);
                goCopy.name = name;
                goCopy.transform.parent = transform;
            }
        }
    }

    public void CloseScreen(string name, System.Action onClosed)
    {
        GetScreen(name).Close(onClosed);
    }

    public void DestroyScreen(GameObject goScreen)
    {
        Destroy(goScreen);
    }

    /// <summary>
    /// The last loaded screen of that name, or of any name, that is still open.
    /// </summary>
    GUIItemsManager GetScreen(string name)
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            GUIItemsManager screen = transform.GetChild(i).GetComponent<GUIItemsManager>();
            if (screen != null && (name == null || screen.name == name))
                return screen;
        }
        return null;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && GetScreen(null) != null)
            GetScreen(null).OnKeyPressed();
    }
}
