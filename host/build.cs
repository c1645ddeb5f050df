using UnityEngine;

// Builds a scene's objects in code, as the editor holds them. Art and sound are blank placeholders
// named after their field and index, or after the object that shows them.
static class build
{
    // An object at (x, y) from its parent, or from the origin.
    public static GameObject obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject made = new GameObject(name);
        Vector3 offset = new Vector3(x, y, 0);
        if (parent != null)
        {
            made.transform.parent = parent.transform;
            offset += parent.transform.position;
        }
        made.transform.position = offset;
        made.SetActive(active);
        return made;
    }

    // An object with a SpriteRenderer showing its own placeholder art.
    public static GameObject image(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject made = obj(name, parent, x, y, active);
        made.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return made;
    }

    // An object with a SpriteRenderer whose sprite the scripts set.
    public static GameObject renderer(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject made = obj(name, parent, x, y, active);
        made.AddComponent<SpriteRenderer>();
        return made;
    }

    public static Sprite[] sprites(string name, int count)
    {
        Sprite[] made = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            made[i] = new Sprite(name + "_" + i);
        }
        return made;
    }

    public static animation_clip clip(string name, float length, params (float, string, int)[] events)
    {
        animation_clip made = new animation_clip { name = name, length = length };
        made.events.AddRange(events);
        return made;
    }

    public static Animator animator(GameObject target, string opening, params animation_clip[] clips)
    {
        Animator made = target.AddComponent<Animator>();
        made.opening = opening;
        made.clips.AddRange(clips);
        return made;
    }

    public static button button(string name, int number, GameObject parent, float x, float y, GameObject code_object = null, GameObject code_object_2 = null, GameObject code_object_3 = null, GameObject code_object_4 = null)
    {
        button made = image(name, parent, x, y).AddComponent<button>();
        made.number = number;
        made.code_object = code_object;
        made.code_object_2 = code_object_2;
        made.code_object_3 = code_object_3;
        made.code_object_4 = code_object_4;
        return made;
    }

    // What every scene holds: the camera and the ad object (a later copy destroys itself).
    public static GameObject camera()
    {
        GameObject made = obj("Main Camera");
        made.AddComponent<Camera>();
        obj("ad_control").AddComponent<ad_control>();
        return made;
    }

    // The object whose "exit" clip ends a scene through change_scene.anima_end.
    public static change_scene scene_changer()
    {
        GameObject made = obj("change_scene");
        animator(made, null, clip("exit", 0.5F, (0.5F, "anima_end", 0)));
        return made.AddComponent<change_scene>();
    }

    public static mobile_escape_button escape_button(int type, GameObject code_object = null, GameObject code_object_2 = null)
    {
        mobile_escape_button made = obj("mobile_escape_button").AddComponent<mobile_escape_button>();
        made.type = type;
        made.code_object = code_object;
        made.code_object_2 = code_object_2;
        return made;
    }
}
