// The start: does the Unity player's part. It builds the scene, runs frames and reads typed
// commands, one a line, until the end of its input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Starts the game: the scene built anew and its first frame run.
    /// </summary>
    public static void Start()
    {
        Scene.Build();
        Host.Frame();
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "click":
                Click(words[1]);
                break;
            case "tap":
                Host.Tap();
                Host.Frame();
                break;
            case "hold":
                Host.Horizontal = words[1] == "left" ? -1 : 1;
                Host.Run(Number(words[2]));
                Host.Horizontal = 0;
                break;
            case "look":
                Console.Write(Look());
                break;
            case "restart":
                // The player quits and starts the game again: a new scene and first static values;
                // PlayerPrefs keep theirs.
                Start();
                break;
            case "seed":
                UnityEngine.Random.InitState((int)Number(words[1]));
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Presses the active, interactable button named name, else sends OnMouseDown to the active
    /// object of that name.
    /// </summary>
    public static void Click(string name)
    {
        var button = Host.Active<Button>().FirstOrDefault(b => b.name == name && b.interactable);
        var target = Host.Active<Transform>().FirstOrDefault(t => t.name == name);
        if (button != null)
        {
            button.Press();
        }
        else if (target != null)
        {
            Host.Click(target.gameObject);
        }
        else
        {
            Console.WriteLine("nothing to click: " + name);
        }
        Host.Frame();
    }

    /// <summary>
    /// The renderer's stand-in: the active pages with their visible texts and buttons in order,
    /// then the world's texts, the player and each live enemy.
    /// </summary>
    public static string Look()
    {
        var s = new System.Text.StringBuilder();
        foreach (Transform page in Scene.Canvas.transform)
        {
            if (!page.gameObject.activeSelf)
            {
                continue;
            }
            s.AppendLine("page " + page.name + (page.GetComponent<Animator>() is Animator a ? " (" + a.CurrentState + ")" : ""));
            foreach (var c in page.GetComponentsInChildren<Behaviour>().Where(c => c.enabled))
            {
                if (c is Text t && !string.IsNullOrEmpty(t.text))
                {
                    s.AppendLine("  " + t.name + ": " + t.text);
                }
                else if (c is Button b)
                {
                    s.AppendLine("  [" + b.name + "]" + (b.interactable ? "" : " (off)"));
                }
            }
        }
        foreach (var t in Host.Active<TMPro.TextMeshPro>())
        {
            s.AppendLine("text " + t.name + ": " + t.text);
        }
        Scene.LookActors(s);
        return s.ToString();
    }
}
