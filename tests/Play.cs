/*
 * Drives a scene through typed commands and captures what it prints, so tests can assert on it.
 * The constructor points Engine.Out at a private StringWriter, clears PlayerPrefs, runs an
 * optional hook and starts the scene, so each test begins fresh. Do and File then feed commands,
 * and Out drains the output. The static helpers find scene objects by name, by type or by field.
 * Parallel runs are off because these calls share static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs a scene from example/ with typed commands and keeps what it printed.</summary>
public class Play
{
    readonly StringWriter output = new StringWriter();

    public Play(string scene, Action beforeStart = null)
    {
        Engine.Out = output;
        PlayerPrefs.DeleteAll();
        // The hook runs after the prefs are cleared, so anything it sets is still there when the
        // scene starts.
        beforeStart?.Invoke();
        Program.Start(scene);
    }

    /// <summary>Commands separated by ';'.</summary>
    public Play Do(string commands)
    {
        // Each piece is trimmed, so "a; b" and "a;b" run the same.
        foreach (var c in commands.Split(';')) Program.Run(c.Trim());
        return this;
    }

    public Play File(string scene, Func<string, string> edit = null)
    {
        var text = System.IO.File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "plays", scene + ".txt"));
        // The edit sees the whole file text before line breaks become ';'. For example, it can cut
        // the text at the first "down 4".
        return Do((edit ?? (t => t))(text).Replace('\n', ';'));
    }

    /// <summary>What was printed since the last call.</summary>
    public string Out()
    {
        var s = output.ToString();
        // Clearing the buffer makes each call return only what was printed since the previous
        // call.
        output.GetStringBuilder().Clear();
        return s;
    }

    public static int Count(string text, string line) { return text.Split('\n').Count(l => l.TrimEnd() == line); }

    public static GameObject Get(string name) { return Engine.Named(name, false); }

    public static Vector3 Pos(string name) { return Get(name).transform.position; }

    /// <summary>
    /// Single throws unless exactly one object of type T exists.
    /// </summary>
    public static T One<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Single(); }

    public static object Field(object o, string name)
    {
        return o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(o);
    }
}
