/*
 * Starts a scene, by default Menu, and then reads standard input one line at a time until input
 * ends or Engine.Quit is set. Run turns each line into a pointer call, a timed run or a printed
 * report.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: starts a scene and turns typed pointer commands into the engine's input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(string scene)
    {
        // Scenes are registered into Engine.Scenes before Start gets the name, and one frame runs
        // before any command is read.
        Scenes.Register();
        Engine.Start(scene);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        try
        {
            switch (w[0])
            {
                case "down": Down(w); return;
                case "move": Engine.PointerMove(new Vector3(Number(w[1]), Number(w[2]), 0)); return;
                case "up": Engine.PointerUp(); return;
                // tap releases only if Down pressed something; an unknown name leaves no pointer
                // down.
                case "tap": if (Down(w)) Engine.PointerUp(); return;
                case "wait": Engine.Run(Number(w[1])); return;
                case "look": Look(w[1]); return;
            }
            Engine.Out.WriteLine("error: unknown command " + w[0]);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Engine.Out.WriteLine("error: " + line + ": needs " + (w[0] == "move" ? "X Y" : "NAME or X Y"));
        }
    }

    static float Number(string s)
    {
        // Uses the invariant culture, so "1.5" parses with a dot whatever the system locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static bool Down(string[] w)
    {
        // Three or more words mean coordinates, and the object Engine.At finds there is pressed at
        // that point. Otherwise w[1] is a name and the press lands at that object's position.
        if (w.Length > 2)
        {
            var p = new Vector3(Number(w[1]), Number(w[2]), 0);
            Engine.PointerDown(Engine.At(p), p);
            return true;
        }
        GameObject go = Engine.Named(w[1]);
        if (go == null)
        {
            Engine.Out.WriteLine("error: nothing named " + w[1] + " is showing");
            return false;
        }
        Engine.PointerDown(go, go.transform.position);
        return true;
    }

    static void Look(string name)
    {
        GameObject go = Engine.Named(name, false);
        if (go == null)
        {
            Engine.Out.WriteLine("error: nothing named " + name);
            return;
        }
        var p = go.transform.position;
        var img = go.GetComponent<UnityEngine.UI.Image>();
        var group = go.GetComponent<CanvasGroup>();
        // Prints "-" when there is no sprite. Alpha comes from a CanvasGroup if present, else from
        // the Image color, else 1.
        Engine.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "look {0} active={1} pos={2:0.##} {3:0.##} sprite={4} alpha={5:0.##}",
            name, go.activeInHierarchy, p.x, p.y, img != null && img.sprite != null ? img.sprite.name : "-",
            group != null ? group.alpha : img != null ? img.color.a : 1f));
    }
}
