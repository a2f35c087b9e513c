// The start: does the Unity host's part. It loads "TitleScene", runs frames, and reads one command a line:
// wait S | click NAME | key escape | key space | swipe X1 Y1 X2 Y2 S | background | look
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        SceneManager.LoadScene("TitleScene");
        Engine.Frame();
        string sLine;
        while (!Engine.Quit && (sLine = Console.ReadLine()) != null)
        {
            string[] words = sLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + sLine.Trim());
            try
            {
                Command(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("commands: wait S | click NAME | key escape | key space | swipe X1 Y1 X2 Y2 S | background | look");
            }
        }
    }

    static void Command(string[] words)
    {
        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait": Engine.Run(number(1)); break;
            case "click": Click(words[1]); break;
            case "key": Key(words[1] == "escape" ? KeyCode.Escape : words[1] == "space" ? KeyCode.Space : KeyCode.None); break;
            case "swipe": Swipe(number(1), number(2), number(3), number(4), number(5)); break;
            case "background": Background(); break;
            case "look": Look(); break;
            default: throw new FormatException();
        }
    }

    /// <summary>
    /// Clicks the active, interactable Button of that name (the newest one), then runs a frame.
    /// </summary>
    public static bool Click(string name)
    {
        Button button = Engine.All<Button>().LastOrDefault(b => b.name == name && b.interactable);
        if (button == null)
            Console.WriteLine("no active button " + name);
        else
        {
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
        Engine.Frame();
        return button != null;
    }

    public static void Key(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
    }

    /// <summary>
    /// Mouse down at the first point, moved to the second over the given seconds, then up.
    /// </summary>
    public static void Swipe(float x1, float y1, float x2, float y2, float seconds)
    {
        Input.Mouse(new Vector3(x1, y1, 0), true, false);
        Engine.Frame();
        int iFrames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
        for (int i = 1; i <= iFrames; i++)
        {
            Input.Mouse(new Vector3(x1 + (x2 - x1) * i / iFrames, y1 + (y2 - y1) * i / iFrames, 0), false, i == iFrames);
            Engine.Frame();
        }
    }

    public static void Background()
    {
        foreach (bool bPaused in new[] { true, false })
            foreach (MonoBehaviour mb in Engine.All<MonoBehaviour>())
                Engine.Call(mb, "OnApplicationPause", bPaused);
        Engine.Frame();
    }

    /// <summary>
    /// Prints the active objects: name, text, button state, where the roots and the bodies are, and any scale.
    /// </summary>
    public static void Look()
    {
        foreach (GameObject go in Engine.mObjects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToArray())
            Print(go, "");
    }

    static void Print(GameObject go, string indent)
    {
        string sLine = indent + go.name;
        if (go.GetComponent<Text>() != null) sLine += " \"" + go.GetComponent<Text>().text + "\"";
        if (go.GetComponent<TextMesh>() != null) sLine += " \"" + go.GetComponent<TextMesh>().text + "\"";
        if (go.GetComponent<Button>() != null) sLine += go.GetComponent<Button>().interactable ? " [button]" : " [button, disabled]";
        if (go.transform.parent == null || go.transform is RectTransform || go.GetComponent<Rigidbody>() != null) sLine += " at " + go.transform.position;
        if (go.transform.localScale != Vector3.one) sLine += " scale " + go.transform.localScale;
        Console.WriteLine(sLine);
        foreach (Transform child in go.transform.mChildren)
            if (child.gameObject.activeSelf) Print(child.gameObject, indent + "  ");
    }
}
