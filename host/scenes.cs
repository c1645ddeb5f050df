/*
 * Maps scene names to builder methods in engine.scenes; engine.load runs a builder only after
 * unloading the previous scene. This part holds the registration, the first scene and the title
 * scene; the menu, train and result builders sit beside them in the same partial class.
 */
using UnityEngine;
using static build;

// The scenes the host builds, by the names the scripts load them under.
static partial class scenes
{
    public const string first = "First";

    public static void register()
    {
        // Registered under the same constant that game passes to engine.load.
        engine.scenes[first] = first_scene;
        engine.scenes["Title"] = title;
        engine.scenes["Menu"] = menu;
        engine.scenes["Train"] = train;
        engine.scenes["Result"] = result;
    }

    // The host's own first scene: its clip resets the ad timer and loads Title.
    static void first_scene()
    {
        camera();
        GameObject opening = obj("anima");
        opening.AddComponent<anima>();
        animator(opening, "opening", clip("opening", 1.0F, (1.0F, "animetion", 2)));
    }

    static void title()
    {
        camera();
        GameObject control = obj("title_control");
        // Nine title images start inactive, at x -0.6 plus 0.15 per image.
        for (int i = 0; i < 9; i++)
        {
            image("title_" + i, control, -0.6F + 0.15F * i, 0.6F, false);
        }
        title_control title_control = control.AddComponent<title_control>();
        control.AddComponent<change_scene>();
        var opening = clip("opening", 2.5F, (1.5F, "anima_wall_u_lock", 0), (1.8F, "anima_tap_hint_display", 0));
        for (int i = 0; i < 9; i++)
        {
            // Inserting at i puts the set_active events at 0.1 to 0.9 ahead of the ones at 1.5 and
            // 1.8, so the list stays in time order, which the animator needs because it walks
            // events in list order.
            opening.events.Insert(i, (0.1F * (i + 1), "anima_set_active", i));
        }
        animator(control, "opening", opening, clip("exit", 0.5F, (0.2F, "anima_set_child_not_active", 0), (0.5F, "anima_end", 0)));
        title_control.tap_hint = image("tap_hint", null, 0, -0.9F, false);
        title_control.wall_u = obj("wall_u", null, 0, 1.5F, false);
        // The medal prefab gets a renderer, a medal_gravity script and a back child, and
        // title_control copies it.
        GameObject medal = engine.prefab("medal");
        medal.AddComponent<SpriteRenderer>();
        medal.AddComponent<medal_gravity>();
        renderer("medal_back", medal);
        title_control.medal = medal;
        title_control.medal_img = sprites("medal_img", 4);
        title_control.medal_img_back = sprites("medal_img_back", 4);
        button("button_41", 41, null, 0, 0);
        // Escape type 1, with no code objects.
        escape_button(1);
    }
}
