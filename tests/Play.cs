using System;
using System.IO;

/// <summary>
/// Builds the example's scene and plays typed commands through it, returning what was printed.
/// </summary>
public static class Play
{
    /// <summary>
    /// A new game: PlayerPrefs cleared, then the scene built.
    /// </summary>
    public static string Start(params string[] lines)
    {
        UnityEngine.PlayerPrefs.DeleteAll();
        Program.Start();
        return Commands(lines);
    }

    public static string Commands(params string[] lines)
    {
        return Printed(() =>
        {
            foreach (var line in lines)
            {
                Program.Run(line);
            }
        });
    }

    /// <summary>
    /// What the action printed.
    /// </summary>
    public static string Printed(Action action)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }
}
