// Stand-in of the Unity engine, not the engine itself: the built-in components and assets that
// src/ uses (sprites, sound, camera, collider, animator). Nothing is drawn; what a player would
// hear is printed. Only what src/ calls, plus what the host needs to set them up.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class SpriteMask : Component
    {
        public Sprite sprite;
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            engine.say("sound: " + (clip is null ? "none" : clip.name) + " " + engine.number(volume));
        }
    }

    public class Camera : Component
    {
        public float aspect;

        public static Camera main { get { return engine.first<Camera>(); } }

        // Screen and world coordinates are the same here.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    // An animation clip as the host defines it: a name, a length in seconds and events at points
    // of the clip, each a method name with an int argument for the methods that take one.
    public class animation_clip
    {
        public string name;
        public float length;
        public List<(float time, string method, int argument)> events = new List<(float, string, int)>();
    }

    public class Animator : Component
    {
        public List<animation_clip> clips = new List<animation_clip>();
        // The clip that starts whenever the object becomes active.
        public string opening;

        animation_clip playing;
        float time;
        int next_event;
        int run;
        bool was_active;

        public void SetTrigger(string name)
        {
            Play(name, 0, 0);
        }

        public void Play(string name)
        {
            Play(name, 0, 0);
        }

        // Starts the clip at the fraction normalizedTime of its length; earlier events are skipped.
        public void Play(string name, int layer, float normalizedTime)
        {
            animation_clip clip = clips.Find(c => c.name == name);
            if (clip is null)
            {
                return;
            }
            playing = clip;
            time = normalizedTime * clip.length;
            next_event = clip.events.FindIndex(e => e.time >= time);
            next_event = next_event < 0 ? clip.events.Count : next_event;
            run++;
        }

        // One frame: advances the clip and sends its events that are due to every script on the object.
        internal void tick()
        {
            if (!gameObject.activeInHierarchy)
            {
                was_active = false;
                playing = null;
                return;
            }
            if (!was_active && opening != null && playing is null)
            {
                Play(opening);
            }
            was_active = true;
            if (playing is null)
            {
                return;
            }
            time += Time.deltaTime;
            int this_run = run;
            animation_clip clip = playing;
            while (run == this_run && next_event < clip.events.Count && clip.events[next_event].time <= time)
            {
                var e = clip.events[next_event++];
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (component is MonoBehaviour script)
                    {
                        engine.send(script, e.method, e.argument);
                    }
                }
            }
            if (run == this_run && time >= clip.length && next_event >= clip.events.Count)
            {
                playing = null;
            }
        }
    }
}
