// The start: builds the scene, then plays the host's events from standard input, one a line, each
// echoed before it runs. Only `wait` runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.InputSystem;

public static class Program
{
    private static readonly string[] _actions = { "Flip_LA", "Flip_RA", "Flip_LB", "Flip_RB", "Rotate_A", "Rotate_B", "Fire", "Esc", "Debug" };

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Run(ReadLines());
    }

    private static IEnumerable<string> ReadLines()
    {
        for (string line; (line = Console.ReadLine()) != null;) yield return line;
    }

    /// <summary>A fresh scene, then the events.</summary>
    public static void Run(IEnumerable<string> lines)
    {
        Host.Load(Scene.Build);
        Play(lines);
    }

    /// <summary>The events, until their end or Application.Quit.</summary>
    public static void Play(IEnumerable<string> lines)
    {
        foreach (string line in lines)
        {
            Console.WriteLine("> " + line);
            Play(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            if (Host.quit)
            {
                Console.WriteLine("quit");
                return;
            }
        }
    }

    private static GameObject Find(string name) => Host.Objects.LastOrDefault(g => g.name == name);

    private static void Play(string[] words)
    {
        if (words.Length == 0) return;
        if (_actions.Contains(words[0]))
            Find("InputManager").SendMessage("On" + words[0], new InputValue());
        else if (words[0] == "wait")
            for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02f); frames > 0 && !Host.quit; frames--)
                Host.Frame(0.02f);
        else if (words[0] == "show")
            Console.Write(Host.Show());
        else if (words[0] == "mouse")
            Host.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
        else if (words[0] == "hit" || words[0] == "leave")
        {
            GameObject ball = Host.LastActive("Ball"), target = Find(words[1]);
            if (ball && target) Host.Contact(ball, target, words[0] == "hit");
            else Console.WriteLine("no ball, or no " + words[1]);
        }
        else if (words[0] == "click")
            Click(Find(words[1]), words[2], words.Skip(3).ToArray());
        else
            Console.WriteLine("unknown event");
    }

    /// <summary>A UI control: the public method of the object or of one of its scripts.</summary>
    private static void Click(GameObject target, string methodName, string[] args)
    {
        foreach (object receiver in target ? target.GetComponents<Component>().Prepend<object>(target) : Array.Empty<object>())
        {
            MethodInfo method = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) continue;
            try
            {
                method.Invoke(receiver, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
            return;
        }
        Console.WriteLine($"no {methodName} to click there");
    }
}
