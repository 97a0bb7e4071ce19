// The host's commands, one a line: they feed the stand-in's input and run its frames, and print
// what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
    const int StepFrames = 120;

    /// <summary>Runs one command; each runs at least one frame.</summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "frames": Frames(int.Parse(words[1])); break;
            case "wait": Frames((int)Math.Ceiling(Number(words[1]) / Engine.FrameStep - 1e-3)); break;
            case "click": GUI.Click(rest); Frames(1); break;
            case "type": GUI.Type(int.Parse(words[1]), words.Length > 2 ? words[2] : ""); Frames(1); break;
            case "slide": GUI.Slide(int.Parse(words[1]), Number(words[2])); Frames(1); break;
            case "toggle": GUI.Flip(int.Parse(words[1])); Frames(1); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Frames(1); break;
            case "walk": Walk(words[1], words.Length > 2 ? int.Parse(words[2]) : 1); break;
            case "screen": Frames(1); Engine.Print(Screen()); break;
            case "map": Frames(1); Engine.Print(Map()); break;
            case "quit": Frames(1); Engine.quit = true; break;
            default: Engine.Print("unknown command: " + words[0]); break;
        }
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static void Frames(int count)
    {
        for (int i = 0; i < Math.Max(1, count) && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>Walks the player a tile a step, holding the Vertical or Horizontal button meanwhile.</summary>
    static void Walk(string direction, int steps)
    {
        int dx = direction == "e" ? 1 : direction == "w" ? -1 : 0;
        int dz = direction == "n" ? 1 : direction == "s" ? -1 : 0;
        string button = dz != 0 ? "Vertical" : "Horizontal";
        Input.HoldButton(button, true);
        for (int i = 0; i < steps; i++)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player == null) { Engine.Print("no player to walk"); break; }
            Walker walker = player.GetComponent<Walker>();
            for (int wait = 0; !walker.grounded && wait < StepFrames && !Engine.quit; wait++) Engine.Frame();
            if (!walker.Walk(dx, dz)) { Engine.Print("a wall stops the player"); break; }
            int frames = 0;
            while (walker && walker.moving && frames++ < StepFrames && !Engine.quit) Engine.Frame();
            if (walker && walker.moving) { Engine.Print("the player does not move"); break; }
        }
        Frames(1);
        Input.HoldButton(button, false);
    }

    /// <summary>One status line, then what the GUI drew in the last frame, then each GUIText.</summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder();
        text.AppendFormat(CultureInfo.InvariantCulture, "scene {0}, screen {1}x{2}{3}, quality {4}, SFX volume {5}, Music volume {6}, time scale {7}",
            Application.loadedLevel, UnityEngine.Screen.width, UnityEngine.Screen.height, UnityEngine.Screen.fullScreen ? " fullscreen" : " windowed",
            QualitySettings.GetQualityLevel(), Volume("SFX"), Volume("Music"), Time.timeScale);
        foreach (GUIDrawn drawn in GUI.lastFrame)
        {
            text.Append("\n  ").Append(drawn.kind);
            if (drawn.index >= 0) text.Append(' ').Append(drawn.index);
            text.Append(" \"").Append(drawn.text).Append('"');
            if (drawn.alpha < 1) text.AppendFormat(CultureInfo.InvariantCulture, " alpha {0:0.00}", drawn.alpha);
        }
        foreach (GameObject go in Engine.Objects)
        {
            GUIText guiText = go.GetComponent<GUIText>();
            if (guiText != null)
                text.AppendFormat("\n  text at {0}: \"{1}\"", go.transform.position, guiText.text.Replace("\n", "\\n"));
        }
        return text.ToString();
    }

    static float Volume(string name)
    {
        GameObject go = GameObject.Find(name);
        return go == null ? 0 : go.GetComponent<AudioSource>().volume;
    }

    /// <summary>
    /// The level from above, north up: @ player, # wall, + hidden wall, . dark floor, o lit floor,
    /// end blocks by EndID state (x untouched, 1, 0), O the hole.
    /// </summary>
    public static string Map()
    {
        Dictionary<(int, int), char> tiles = new Dictionary<(int, int), char>();
        int low = 0, high = 0;
        foreach (GameObject go in Engine.Objects)
        {
            Vector3 p = go.transform.position;
            (int, int) at = ((int)Math.Round(p.x), (int)Math.Round(p.z));
            char c = Tile(go, p);
            if (c == ' ' || (tiles.ContainsKey(at) && Rank(tiles[at]) >= Rank(c))) continue;
            tiles[at] = c;
            low = Math.Min(low, Math.Min(at.Item1, at.Item2));
            high = Math.Max(high, Math.Max(at.Item1, at.Item2));
        }
        StringBuilder map = new StringBuilder();
        for (int z = high; z >= low; z--)
        {
            for (int x = low; x <= high; x++) map.Append(tiles.TryGetValue((x, z), out char c) ? c : ' ');
            map.Append('\n');
        }
        return map.ToString().TrimEnd('\n');
    }

    static int Rank(char c) { return "O.o01x+#@".IndexOf(c); }

    static char Tile(GameObject go, Vector3 p)
    {
        switch (go.tag)
        {
            case "Player": return '@';
            case "wall": return Math.Abs(p.y) < 0.5f ? (go.renderer.enabled ? '#' : '+') : ' ';
            case "EndWall": return "x01"[go.GetComponent<EndID>().state + 1];
            case "floor":
                Color c = go.renderer.material.color;
                return c.r + c.g + c.b < 0.05f ? '.' : 'o';
            default: return go.GetComponent<EndTrigger>() != null ? 'O' : ' ';
        }
    }
}
