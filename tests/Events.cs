// Runs host events through the scene that example/ builds, and reads the scene back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Events
{
    /// <summary>A fresh scene, the events, and what they printed.</summary>
    public static string Run(params string[] lines)
    {
        Host.Load(Scene.Build);
        return Play(lines);
    }

    /// <summary>The events in the scene as it stands, and what they printed.</summary>
    public static string Play(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Program.Play(lines);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>A Normal game with one ball launched from FirePoint, then the events.</summary>
    public static string[] Game(params string[] lines) => new[] { "click UIManager ToNormalMode", "Fire", "wait 0.1" }.Concat(lines).ToArray();

    public static GameObject Find(string name) => Host.Objects.Last(g => g.name == name);

    public static List<GameObject> Balls => Host.Objects.Where(g => g.tag == "Ball" && g.activeInHierarchy).ToList();

    public static Rigidbody2D LastBall => Host.LastActive("Ball").GetComponent<Rigidbody2D>();

    public static string Score(string player) => Find(player).GetComponent<UnityEngine.UI.Text>().text;
}
