using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh and types a player's commands; keeps every line it printed.
public class player
{
    public readonly List<string> lines = new List<string>();
    public readonly game game;

    public player()
    {
        engine.output = lines.Add;
        game = new game();
    }

    public player run(params string[] commands)
    {
        foreach (string command in commands)
        {
            game.command(command);
        }
        // A script that throws (a field the scene left unset, say) prints an error line.
        Assert.DoesNotContain(lines, line => line.StartsWith("error"));
        return this;
    }

    // From the start, through Title, into the Menu with its input enabled.
    public player to_menu()
    {
        return run("wait 1.1", "tap button_41", "wait 1.5");
    }

    public static T find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string sprite(string name)
    {
        Sprite shown = find<SpriteRenderer>(name).sprite;
        return shown == null ? null : shown.name;
    }

    public static bool active(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static List<GameObject> named(string name)
    {
        return engine.roots().FindAll(o => o.name == name);
    }
}
