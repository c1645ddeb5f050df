// Stand-in of the Unity engine, not the engine itself: its frame loop, scene loading and messages
// to scripts (Awake, Start, Update, OnMouse*, animation events), called by name. Not a Unity API;
// the host uses it to register scenes, run frames and say what is under the pointer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class engine
    {
        internal const int in_scene = 0;
        internal const int kept = 1;
        internal const int prefab_place = 2;

        // Where the lines a player would see or hear go.
        public static Action<string> output = Console.WriteLine;
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        // The object under the pointer, set by the host.
        public static GameObject hovered;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static string requested_scene;

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static GameObject pressed;
        static GameObject last_hovered;
        static bool was_held;

        public static void say(string line)
        {
            output(line);
        }

        public static string number(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        // Forgets every object, stored value and input, as a fresh start of the game.
        public static void reset()
        {
            foreach (GameObject game_object in objects)
            {
                game_object.destroyed = true;
            }
            objects.Clear();
            scenes.Clear();
            PlayerPrefs.DeleteAll();
            Input.keys_held.Clear();
            Input.keys_up.Clear();
            Input.mouse_held = was_held = quit = false;
            Input.acceleration = Input.mousePosition = new Vector3();
            Physics2D.gravity = new Vector2(0, -9.81F);
            Advertisements.Advertisement.initialized = false;
            Time.time = 0;
            hovered = pressed = last_hovered = null;
            requested_scene = null;
        }

        // The objects at the top of the loaded scene and of those kept across scenes.
        public static List<GameObject> roots()
        {
            return objects.FindAll(o => o.in_play && o.transform.parent is null);
        }

        // A new object outside every scene, for Instantiate to copy.
        public static GameObject prefab(string name)
        {
            GameObject game_object = new GameObject(name);
            game_object.place = prefab_place;
            return game_object;
        }

        // Unloads the scene, keeping DontDestroyOnLoad objects only, and builds the named one.
        public static void load(string name)
        {
            requested_scene = null;
            if (!scenes.ContainsKey(name))
            {
                say("error: no scene " + name);
                return;
            }
            foreach (GameObject game_object in objects)
            {
                game_object.destroyed |= game_object.root.place != kept;
            }
            objects.RemoveAll(game_object => game_object.destroyed);
            hovered = pressed = last_hovered = null;
            say("scene: " + name);
            scenes[name]();
        }

        public static void frame()
        {
            Time.time += Time.deltaTime;
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour script in all<MonoBehaviour>())
                {
                    if (!script.started && running(script))
                    {
                        script.started = any = true;
                        send(script, "Start");
                    }
                }
            }
            mouse();
            foreach (MonoBehaviour script in all<MonoBehaviour>())
            {
                if (script.started && running(script))
                {
                    send(script, "Update");
                }
            }
            foreach (Animator animator in all<Animator>())
            {
                if (!animator.gone)
                {
                    animator.tick();
                }
            }
            if (requested_scene != null)
            {
                load(requested_scene);
            }
        }

        /// <summary>
        /// Unity sends OnMouse messages to the object whose collider is under the pointer; here the
        /// target is whatever object the host set as hovered, with no collider or raycast.
        /// </summary>
        static void mouse()
        {
            bool held = Input.mouse_held;
            GameObject over = hovered != null && hovered.in_play && hovered.activeInHierarchy ? hovered : null;
            if (last_hovered != null && !ReferenceEquals(last_hovered, over))
            {
                send_all(last_hovered, "OnMouseExit");
            }
            last_hovered = over;
            if (held && !was_held)
            {
                pressed = over;
                send_all(over, "OnMouseDown");
            }
            else if (held)
            {
                send_all(pressed, "OnMouseDrag");
            }
            else if (was_held)
            {
                send_all(pressed, "OnMouseUp");
                pressed = null;
            }
            send_all(over, "OnMouseOver");
            was_held = held;
        }

        static void send_all(GameObject target, string method)
        {
            if (target == null)
            {
                return;
            }
            foreach (Component component in target.components.ToArray())
            {
                if (component is MonoBehaviour script && running(script))
                {
                    send(script, method);
                }
            }
        }

        static bool running(MonoBehaviour script)
        {
            return !script.gone && script.gameObject.in_play && script.gameObject.activeInHierarchy;
        }

        // Calls the script's method of that name, with the argument when it takes one; a script
        // error is printed and the frame goes on, as in Unity.
        internal static void send(MonoBehaviour script, string method, int argument = 0)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo found))
            {
                foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (candidate.Name == method && candidate.GetParameters().Length <= 1)
                    {
                        found = candidate;
                        break;
                    }
                }
                methods[(type, method)] = found;
            }
            try
            {
                found?.Invoke(script, found.GetParameters().Length == 1 ? new object[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                say("error: " + type.Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        // Components of that type on objects in the loaded scene or kept across scenes.
        internal static List<T> all<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject game_object in objects.ToArray())
            {
                if (game_object.in_play)
                {
                    foreach (Component component in game_object.components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }
            return found;
        }

        internal static T first<T>() where T : Component
        {
            return all<T>().Find(component => component.gameObject.activeInHierarchy);
        }

        internal static GameObject find(string name)
        {
            return objects.Find(o => o.name == name && o.in_play && o.activeInHierarchy);
        }

        // Awake for the scripts of an active object and its children that have not had it yet.
        internal static void wake(GameObject game_object)
        {
            if (!game_object.in_play || !game_object.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in game_object.components.ToArray())
            {
                if (component is MonoBehaviour script && !script.awoken)
                {
                    script.awoken = true;
                    send(script, "Awake");
                }
            }
            foreach (Transform child in game_object.transform.children.ToArray())
            {
                wake(child.gameObject);
            }
        }

        internal static void destroy(GameObject game_object)
        {
            game_object.destroyed = true;
            objects.Remove(game_object);
            game_object.transform.up?.children.Remove(game_object.transform);
            foreach (Transform child in game_object.transform.children.ToArray())
            {
                destroy(child.gameObject);
            }
        }

        internal static GameObject clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            copy.transform.local = source.transform.local;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    Component new_component = (Component)Activator.CreateInstance(component.GetType());
                    copy.attach(new_component);
                    map[component] = new_component;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Transform child_copy = clone(child.gameObject, map).transform;
                child_copy.up = copy.transform;
                copy.transform.children.Add(child_copy);
            }
            return copy;
        }

        // Gives each copied component the public field values of its original, pointed at the copy.
        internal static void copy_fields(Dictionary<Object, Object> map)
        {
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    // Unity's Instantiate copies every serialized field, private fields marked
                    // SerializeField included, and gives the copy its own lists. Here only public
                    // fields are copied. Arrays are cloned with their references remapped, and any
                    // other reference, a List field included, stays shared with the original.
                    foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        field.SetValue(pair.Value, remap(field.GetValue(pair.Key), map));
                    }
                }
            }
        }

        static object remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object original && map.TryGetValue(original, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                Array new_array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    new_array.SetValue(remap(array.GetValue(i), map), i);
                }
                return new_array;
            }
            return value;
        }
    }
}
