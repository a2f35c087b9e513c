using UnityEngine;

/// <summary>
/// A button that shows one of its state objects (on and off images) at a time.
/// </summary>
public class GUIToggleButton : MonoBehaviour
{
    public GameObject[] _States;
    int miIndex;

    public void onNextButton(GameObject goButton)
    {
        _States[miIndex].SetActive(false);
        miIndex = (miIndex + 1) % _States.Length;
        _States[miIndex].SetActive(true);
    }
}
