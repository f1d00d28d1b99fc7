// Does the engine's part: lays out the game's scene in code and plays it a line of keys at a time.
using System;
using TMPro;
using UnityEngine;

public static class example
{
    public static system game;
    public static GameObject player;
    /// <summary>
    /// screen uses each item's drop form as an index into this array, so forms run from 0 to 3.
    /// </summary>
    static string[] forms = { "food", "coin", "hazard", "life" };

    static GameObject make(string tag, float x, float y, float w, float h)
    {
        var go = new GameObject { tag = tag };
        go.transform.position = new Vector3(x, y);
        // A zero width adds no collider, so the corner markers built in lay never touch anything.
        if (w > 0) go.AddComponent<Collider>().size = new Vector3(w, h);
        return go;
    }

    static GameObject item(int form, int gain, float rsp)
    {
        // lay never passes items to scene.add, so they get no frames; copies made by
        // Object.Instantiate join the scene.
        var go = make("Untagged", 0, 0, 0.8f, 0.8f);
        go.AddComponent<Rigidbody>();
        var d = go.AddComponent<drop>();
        d.form = form;
        d.gain = gain;
        d.rsp = rsp;
        return go;
    }

    public static system lay()
    {
        scene.objects.Clear();
        var z1 = make("Untagged", -8, 6, 0, 0);
        var z2 = make("Untagged", 8, 6, 0, 0);
        player = make("Player", 0, -3.5f, 1.5f, 1);
        var m = player.AddComponent<move>();
        m.movespeed = 6;
        m.z1 = z1;
        m.z2 = z2;
        // The system's fields are all set before scene.add below, which runs Awake at once.
        game = new GameObject().AddComponent<system>();
        game.z1 = z1;
        game.z2 = z2;
        game.g1 = item(1, 10, 90);
        game.g2 = item(2, 0, -120);
        game.g3 = item(3, 5, 45);
        game.overtab = new GameObject();
        game.s = new TMP_Text();
        game.l = new TMP_Text();
        game.t = new TMP_Text();
        game.b = new TMP_Text();
        game.g = new TMP_Text();
        game.dropspeed = -3;
        game.speedchange = 1;
        game.gap = 10;
        game.gap2 = 15;
        game.cd1 = 1;
        game.cd2 = 2;
        game.cd3 = 12;
        // The Finish bar spans x -10 to 10 at y -5.5, under the player at y -3.5.
        foreach (var go in new[] { z1, z2, player, make("Finish", 0, -5.5f, 20, 1), game.gameObject, game.overtab })
            scene.add(go);
        return game;
    }

    // A line is the keys held, joined with + (- for none), and how many frames to hold them.
    public static string play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Keys last only for this line; names that are not KeyCode values, such as - or jump, are
        // skipped.
        Input.held.Clear();
        foreach (var key in words.Length > 0 ? words[0].Split('+') : new string[0])
            if (Enum.TryParse(key, out KeyCode k)) Input.held.Add(k);
        // No count or a non-numeric one means one frame; "D 30" holds D for 30 frames of 1/60 s,
        // half a second, unless Application.quit stops it sooner.
        if (words.Length < 2 || !int.TryParse(words[1], out int frames)) frames = 1;
        for (int i = 0; i < frames && !Application.quit; i++) scene.frame(1 / 60f);
        return screen();
    }

    public static string screen()
    {
        // Each scene object with a drop becomes name(x,y), for example coin(0.0,-2.0).
        var items = scene.objects.FindAll(o => o.GetComponent<drop>() != null).ConvertAll(o =>
            $"{forms[o.GetComponent<drop>().form]}({o.transform.position.x:F1},{o.transform.position.y:F1})");
        var panel = game.overtab.activeSelf ? "game over, final " + game.g.text : "playing";
        return $"time {game.t.text} lives {game.l.text} score {game.s.text} best {game.b.text} | {panel}"
            + $" | x {player.transform.position.x:F2} | {string.Join(" ", items)}";
    }

    static void Main()
    {
        // Each input line is played and its screen printed, until input ends or quit is set.
        lay();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) Console.WriteLine(play(line));
    }
}
