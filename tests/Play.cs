// Starts the game as example/ joins it, with a fresh stand-in and a settings file of its own,
// and drives it with the host's commands. A test fails if any script threw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly List<string> printed = new List<string>();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = prefs;
        Engine.Print = printed.Add;
    }

    public void Dispose()
    {
        File.Delete(prefs);
        Assert.Empty(Engine.Errors);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    /// <summary>Starts the program and waits out the menu's fades.</summary>
    protected static void ToMenu()
    {
        Scenes.Setup();
        Do("wait 4");
    }

    protected static void ToLevel(string mode = null)
    {
        ToMenu();
        StartLevel(mode);
    }

    /// <summary>From the main menu: Start, then the mode's button if one is given.</summary>
    protected static void StartLevel(string mode = null)
    {
        Do("click Start", "frames 1");
        if (mode != null) Do("click " + mode, "frames 60");
    }

    /// <summary>From a level, back through the main menu to the manual seed's boxes.</summary>
    protected static void BackToManualSeed()
    {
        Do("key Escape", "click Main Menu", "wait 4");
        StartLevel("Single Map Manual Seed");
    }

    protected static void ManualLevel(string size, string seed)
    {
        Do("click Single Map Manual Seed", "type 0 " + size, "type 1 " + seed, "click Create Level", "frames 60");
    }

    protected static List<string> Drawn(string kind)
    {
        return GUI.lastFrame.Where(d => d.kind == kind).Select(d => d.text).ToList();
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static DunGen Controller { get { return Find<DunGen>("Controller"); } }
    protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }

    /// <summary>Walks the shortest way over floor and end blocks to the tile before the hole, and returns the last step.</summary>
    protected static string WalkToHole()
    {
        List<string> path = PathToHole();
        foreach (string step in path.Take(path.Count - 1)) Do("walk " + step);
        return path.Last();
    }

    protected static List<string> PathToHole()
    {
        return PathTo(Engine.Objects.Single(o => o.GetComponent<EndTrigger>() != null).transform.position);
    }

    /// <summary>The shortest way, n, s, e or w a step, over floor and end blocks to the target tile.</summary>
    protected static List<string> PathTo(Vector3 target)
    {
        string[] rows = Host.Map().Split('\n');
        (int, int) goal = (rows.Length - 2 - (int)target.z, (int)target.x + 1);
        Func<(int, int), bool> open = t => t == goal || (t.Item1 >= 0 && t.Item1 < rows.Length && t.Item2 >= 0
            && t.Item2 < rows[t.Item1].Length && ".ox01".IndexOf(rows[t.Item1][t.Item2]) >= 0);
        int start = Enumerable.Range(0, rows.Length).First(r => rows[r].Contains('@'));
        var from = new Dictionary<(int, int), (int, int)>();
        var queue = new Queue<(int, int)>();
        queue.Enqueue((start, rows[start].IndexOf('@')));
        from[queue.Peek()] = queue.Peek();
        var steps = new[] { (-1, 0, "n"), (1, 0, "s"), (0, 1, "e"), (0, -1, "w") };
        while (queue.Count > 0 && !from.ContainsKey(goal))
        {
            var (r, c) = queue.Dequeue();
            foreach (var (dr, dc, _) in steps)
            {
                var next = (r + dr, c + dc);
                if (from.ContainsKey(next) || !open(next)) continue;
                from[next] = (r, c);
                queue.Enqueue(next);
            }
        }
        var path = new List<string>();
        for (var p = goal; from[p] != p; p = from[p])
            path.Insert(0, steps.First(s => (from[p].Item1 + s.Item1, from[p].Item2 + s.Item2) == p).Item3);
        return path;
    }
}
