/*
 * Builds the result scene. A result_anima object holds the medal, digit and light sprites and the
 * renderers it fills, and its opening clip drives the display through timed events. Two buttons
 * and the scene changer follow.
 */
using UnityEngine;
using static build;

static partial class scenes
{
    static void result()
    {
        camera();
        GameObject root = obj("result_anima");
        result_anima result = root.AddComponent<result_anima>();
        result.medal_gold = sprites("medal_gold", 6);
        result.medal_sliver = sprites("medal_sliver", 6);
        result.medal_bronze = sprites("medal_bronze", 6);
        result.medal_white = sprites("medal_white", 6);
        result.number = sprites("number", 12);
        result.number_red = sprites("number_red", 12);
        result.medal_name_img = sprites("medal_name_img", 5);
        result.rainbow_light = new Sprite("rainbow_light");
        result.white_light = new Sprite("white_light");
        result.medal_light = image("medal_light", root, 0, 0.4F);
        result.medal = renderer("medal", root, 0, 0.4F);
        result.medal_name = renderer("medal_name", root, 0, 0.05F);
        for (int i = 0; i < 4; i++)
        {
            // Four slots 0.05 apart from x -0.1: the even ones are empty renderers for digits to
            // be set, and the odd ones show their own fixed image.
            result.reaction_time[i] = i % 2 == 0 ? renderer("reaction_time_" + i, root, -0.1F + 0.05F * i, -0.2F) : image("reaction_time_" + i, root, -0.1F + 0.05F * i, -0.2F);
            result.fastest_record[i] = renderer("fastest_record_" + i, root, -0.1F + 0.05F * i, -0.4F);
        }
        result.new_text = image("new_text", root, 0.3F, -0.4F, false);
        // anima_skip fires at time 0, then the loop adds medal_img with 0 to 5 every 0.2 seconds,
        // from 0.2 to 1.2, inside the 2 second clip.
        var display = clip("result_display", 2.0F, (0, "anima_skip", 0));
        for (int i = 0; i < 6; i++)
        {
            display.events.Add((0.2F * (i + 1), "medal_img", i));
        }
        animator(root, "result_display", display);
        // Buttons 21 and 22 sit at the same height on either side of the centre.
        button("button_21", 21, null, -0.4F, -1.0F);
        button("button_22", 22, null, 0.4F, -1.0F);
        scene_changer();
    }
}
