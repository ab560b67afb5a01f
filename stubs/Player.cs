// Stand-in for the Unity player: loads level 0, then takes typed commands in place of touch, one a line
// (click NAME, drag NAME X Y, key KEY, wait SECONDS, show NAME).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Unlike Unity's player, which reads touch and mouse input from the device, this one acts only on
/// lines read from standard input until that input ends.
/// </summary>
public static class Player
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
    }

    public static void Start()
    {
        Host.Start(Levels.All);
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string name = string.Join(" ", words.Skip(1));
        float x, y;
        if (words[0] == "click" && Pressable(name) is GameObject clicked)
        {
            Host.Press(clicked);
            Host.Release();
        }
        else if (words[0] == "drag" && words.Length >= 4 && Number(words[^2], out x) && Number(words[^1], out y))
        {
            if (Pressable(string.Join(" ", words[1..^2])) is GameObject dragged)
            {
                Host.Press(dragged);
                Host.MoveMouse(x, y);
                Host.Release();
            }
        }
        else if (words[0] == "key" && Enum.TryParse(name, out KeyCode key)) Host.Hold(key);
        else if (words[0] == "wait" && Number(name, out x)) Host.Run(x);
        else if (words[0] == "show") Show(name);
        else if (words[0] != "click") Console.WriteLine("unknown command: " + line);
    }

    static bool Number(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // Mouse events reach only an active object with a collider.
    static GameObject Pressable(string name)
    {
        var target = GameObject.Find(name);
        if (target != null && target.GetComponent<Collider>() != null) return target;
        Console.WriteLine("no active object with a collider: " + name);
        return null;
    }

    static void Show(string name)
    {
        var target = GameObject.Find(name) ?? GameObject.all.Find(go => go.name == name);
        if (target == null)
        {
            Console.WriteLine("no object: " + name);
            return;
        }
        var sprite = target.GetComponent<tk2dSprite>();
        var renderer = target.GetComponent<Renderer>();
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "{0}: active {1}, position {2}, scale {3}, rotation {4:0.##}, sprite {5}, alpha {6}, order {7}",
            name, target.activeSelf, target.transform.position, target.transform.localScale, target.transform.eulerAngles.z,
            sprite?.spriteName ?? "-", sprite?.color.a ?? 1, renderer?.sortingOrder ?? 0));
    }
}
