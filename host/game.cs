/*
 * Turns text commands into input changes and engine frames. The constructor clears the engine,
 * registers the scenes and loads the first one. After that, each command line sets fields on Input
 * and runs enough frames for scripts to see a press, a drag, a release or a key-up as separate
 * frames. Pointer commands first put engine.hovered and the mouse on a named active object. show
 * and prefs print the hierarchy or the stored values through engine.say, and once engine.quit is
 * set no further frames run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The host's part of the engine: starts the game in its first scene and plays a player's commands,
// one a line: tap NAME, drag NAME DX DY, key KEY, tilt X Y, wait SECONDS, show [NAME], prefs, quit.
public class game
{
    public bool quit { get { return engine.quit; } }

    public game()
    {
        // Reset must come first, because it clears engine.scenes; registering before it would
        // leave load with no scene to build.
        engine.reset();
        scenes.register();
        engine.load(scenes.first);
    }

    public void command(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0)
        {
            return;
        }
        // The press is held for one frame, so OnMouseDown reaches the object; the first of the two
        // frames after the release sends OnMouseUp, and the second gives scripts one more Update.
        if (word[0] == "tap" && point(word[1]))
        {
            Input.mouse_held = true;
            frames(1);
            Input.mouse_held = false;
            frames(2);
        }
        else if (word[0] == "drag" && point(word[1]))
        {
            // Released while still moving, as a finger flicks.
            Vector3 step = new Vector3(number(word[2]) / 10, number(word[3]) / 10, 0);
            Input.mouse_held = true;
            frames(1);
            // Ten moves of a tenth each, so drag NAME 1 0 moves 0.1 a frame for a total of 1; held
            // turns false on the tenth move, so the frame that ends the motion also sends
            // OnMouseUp.
            for (int i = 1; i <= 10; i++)
            {
                Input.mousePosition += step;
                Input.mouse_held = i < 10;
                frames(1);
            }
            frames(1);
        }
        else if (word[0] == "key")
        {
            // The key is held for one frame, then sits in keys_up for one frame before being
            // cleared, so scripts see its release exactly once.
            Input.keys_held.Add(word[1]);
            frames(1);
            Input.keys_held.Remove(word[1]);
            Input.keys_up.Add(word[1]);
            frames(1);
            Input.keys_up.Clear();
        }
        else if (word[0] == "tilt")
        {
            // No frames run here; the tilt stays until the next tilt command.
            Input.acceleration = new Vector3(number(word[1]), number(word[2]), 0);
        }
        else if (word[0] == "wait")
        {
            // Counted at 60 frames a second and rounded, so wait 0.5 runs 30 frames and wait 0.01
            // runs 1.
            frames((int)Math.Round(number(word[1]) * 60));
        }
        else if (word[0] == "show")
        {
            // The name is cut from the raw line rather than the split words, so a name with spaces
            // stays whole; show alone gives an empty name and prints every root.
            string name = line.Trim().Substring(4).Trim();
            show(name != "" ? GameObject.Find(name) : null, name != "");
        }
        else if (word[0] == "prefs")
        {
            foreach (var pair in PlayerPrefs.all)
            {
                // Floats go through engine.number, with up to three decimals; other values print
                // as they are.
                engine.say(pair.Key + " = " + (pair.Value is float f ? engine.number(f) : pair.Value));
            }
        }
        else if (word[0] == "quit")
        {
            engine.quit = true;
        }
    }

    public void frames(int count)
    {
        // The loop stops early when a script sets engine.quit partway through a command.
        for (int i = 0; i < count && !engine.quit; i++)
        {
            engine.frame();
        }
    }

    // Puts the pointer on the named active object.
    bool point(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            engine.say("no " + name);
            return false;
        }
        // Setting hovered is what makes the engine send the mouse messages to this object.
        engine.hovered = target;
        Input.mousePosition = target.transform.position;
        return true;
    }

    static float number(string text)
    {
        // Invariant culture, so "0.5" parses the same on any machine locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // The active objects under the named one, or the whole scene: name, position, sprite and alpha.
    void show(GameObject top, bool named)
    {
        // named is passed separately because a missing or inactive named object also gives null,
        // and that must not fall through to printing the whole scene.
        if (named && top == null)
        {
            engine.say("no such object");
            return;
        }
        foreach (GameObject root in named ? new List<GameObject> { top } : engine.roots())
        {
            show_line(root, "");
        }
    }

    void show_line(GameObject target, string indent)
    {
        // An inactive object ends the walk for its whole subtree.
        if (!target.activeInHierarchy)
        {
            return;
        }
        Vector3 position = target.transform.position;
        string line = indent + target.name + " (" + engine.number(position.x) + ", " + engine.number(position.y) + ")";
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        SpriteMask mask = target.GetComponent<SpriteMask>();
        if (renderer != null)
        {
            // A rendered object gives a line such as "medal (0, 0.4) - 1": the sprite name, or "-"
            // when none is set, then alpha.
            line += " " + (renderer.sprite == null ? "-" : renderer.sprite.name) + " " + engine.number(renderer.color.a);
        }
        else if (mask != null)
        {
            line += " mask " + (mask.sprite == null ? "-" : mask.sprite.name);
        }
        engine.say(line);
        for (int i = 0; i < target.transform.childCount; i++)
        {
            show_line(target.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
