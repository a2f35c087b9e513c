// Stand-in for the native Android dialog plug-in: the dialog is shown as an object with one Button per answer,
// named by its text; a click calls that answer's response and closes the dialog.
using UnityEngine;
using UnityEngine.UI;

public class AndroidNativeDialogueData
{
    public string _Title, _Message, _ButtonPositive, _ButtonNegative;
    public System.Action _PositiveResponse, _NegativeResponse;
}

public class AndroidNativeDialogue
{
    public static void CreateNewDialogue(AndroidNativeDialogueData data)
    {
        Debug.Log("dialog " + data._Title + ": " + data._Message + " [" + data._ButtonPositive + "] [" + data._ButtonNegative + "]");
        GameObject goDialogue = new GameObject("NativeDialogue");
        AddButton(goDialogue, data._ButtonPositive, data._PositiveResponse);
        AddButton(goDialogue, data._ButtonNegative, data._NegativeResponse);
    }

    static void AddButton(GameObject goDialogue, string text, System.Action response)
    {
        GameObject goButton = new GameObject(text);
        goButton.transform.parent = goDialogue.transform;
        goButton.AddComponent<Button>().onClick.AddListener(() => { Object.Destroy(goDialogue); response(); });
    }
}
