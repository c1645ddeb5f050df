/*
 * Builds the menu scene from three pages laid out along x: stages at 0, options at 1.68 and about
 * at 3.36. The camera, a screen detector and a control object holding menu_control and
 * google_function are made first, because nearly every later script is handed one of them as a
 * reference. Buttons are told what to do by a number and by up to four objects. Each option row
 * becomes one selection image per stored value, and a stage bar is made outside the scene for
 * menu_control to copy.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using static build;

static partial class scenes
{
    // The values each option_selection sets, a row for each stored value the scripts read.
    static readonly (string pref, int[] values)[] option_rows =
    {
        ("name_mode", new[] { 0, 1 }),
        ("name_hint_mode", new[] { 0, 1, 3 }),
        ("background_hint_mode", new[] { 0, 1, 2 }),
        ("change_key", new[] { 1, 11, 2, 12, 3, 4, 14, 5, 15, 6, 16, 7 }),
        ("keyboard_c_color", new[] { 0, 1 }),
        ("scale_or_chord", new[] { 0, 1 }),
        ("play_mode", new[] { 0, 1, 2 }),
        ("test_reminder", new[] { 0, 1 }),
        ("encouraging_words", new[] { 0, 1 }),
        ("full_scale_visible", new[] { 0, 1 }),
    };

    // Three pages side by side, at the camera's x of 0, 1.68 and 3.36: the stage list, the options
    // and the about page.
    static void menu()
    {
        // camera() also creates the ad_control object next to it.
        GameObject main_camera = camera();
        main_camera.AddComponent<cemera_move>();
        GameObject detector = obj("screen_detecter");
        detector.AddComponent<screen_detecter>();
        GameObject control = obj("control_code");
        menu_control menu = control.AddComponent<menu_control>();
        google_function google = control.AddComponent<google_function>();
        change_scene changer = scene_changer();

        // engine.prefab keeps the bar outside the loaded scene, so engine.roots leaves it out and
        // it does nothing until copied.
        menu.stage_bar = stage_bar_prefab();
        // Three bare anchor objects at y 0.9, 0.6 and -1.1 that menu_control reads positions from.
        menu.stage_bar_pos_1 = obj("stage_bar_pos_1", null, 0, 0.9F);
        menu.stage_bar_pos_2 = obj("stage_bar_pos_2", null, 0, 0.6F);
        menu.stage_bar_pos_3 = obj("stage_bar_pos_3", null, 0, -1.1F);

        // The window is a child of the camera and starts inactive; its exit clip calls anima_end
        // at 0.3 seconds.
        GameObject window = image("info_window", main_camera, 0, 0, false);
        info_window window_script = window.AddComponent<info_window>();
        window_script.control_code = control;
        animator(window, null, clip("exit", 0.3F, (0.3F, "anima_end", 0)));
        // All seven pages sit at the same spot, 0.2 above the window centre, on top of one
        // another.
        for (int i = 0; i < 7; i++)
        {
            window_script.pages[i] = image("page_" + (i + 1), window, 0, 0.2F);
        }
        button("button_100", 100, window, 0.5F, 0.6F, window);
        button("button_101", 101, window_script.pages[0], -0.3F, -0.4F);
        button("button_102", 102, window_script.pages[0], 0.3F, -0.4F);
        // The ok button gets the window and then the control object twice, as its first three code
        // objects.
        window_script.ok_button = button("ok_button", 103, window, 0, -0.5F, window, control, control).gameObject;
        menu.info_window = window;

        // Because the clip name is set as opening, the clip starts on the first frame the object
        // is active and calls animetion(1) after 0.5 seconds.
        GameObject opening = obj("anima");
        opening.AddComponent<anima>().code_object = control;
        animator(opening, "opening", clip("opening", 0.5F, (0.5F, "animetion", 1)));

        GameObject page_buttons = obj("menu_anima", main_camera, 0, -1.3F);
        menu_anima menu_anima = page_buttons.AddComponent<menu_anima>();
        menu_anima.menu_control = control;
        // Three buttons at x -0.5, 0 and 0.5 below the camera, numbered 11 to 13; their animators
        // hold no clips, so Play or SetTrigger on them finds nothing and returns.
        for (int i = 0; i < 3; i++)
        {
            menu_anima.page_button[i] = button("button_1" + (i + 1), 11 + i, page_buttons, -0.5F + 0.5F * i, 0, page_buttons, main_camera, control).gameObject;
            animator(menu_anima.page_button[i], null);
        }

        // The option page is centred at x 1.68, matching the camera position for that page, with
        // bottom_y 3.0.
        GameObject option = page("option", 1, 1.68F, 3.0F, detector, control);
        for (int row = 0; row < option_rows.Length; row++)
        {
            for (int i = 0; i < option_rows[row].values.Length; i++)
            {
                int value = option_rows[row].values[i];
                // Named option_PREF_VALUE at x -0.6 plus 0.1 per value and y 0.9 less 0.2 per row:
                // option_play_mode_2 (row 6, third value) sits at (-0.4, -0.3) from the page, so
                // at (1.28, -0.3) in the world.
                option_selection selection = image("option_" + option_rows[row].pref + "_" + value, option, -0.6F + 0.1F * i, 0.9F - 0.2F * row).AddComponent<option_selection>();
                selection.player_prefs = option_rows[row].pref;
                selection.change = value;
                selection.selected_img = new Sprite("selected_img");
                selection.screen_detection = detector;
                selection.menu_control = control;
                // Each selection gets a fully transparent light child.
                renderer("light", selection.gameObject).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
        }
        // The first twelve are custom_key_0 to 11 in one row at y -1.1; the last three are
        // custom_octave_0 to 2 at y -1.25, starting again from x -0.6 because order is i % 12.
        for (int i = 0; i < 15; i++)
        {
            custom_button custom = image(i < 12 ? "custom_key_" + i : "custom_octave_" + (i - 12), option, -0.6F + 0.1F * (i % 12), i < 12 ? -1.1F : -1.25F).AddComponent<custom_button>();
            custom.is_octave = i >= 12;
            custom.order = i % 12;
            custom.img_light = new Sprite("img_light");
            custom.img_dark = new Sprite("img_dark");
        }
        // The volume slider is type 1 with range 0 to 100, at y -1.45; the interval slider is type
        // 0 with range 0 to 20, one row lower.
        bar_controler volume = slider("sound_volume", 1, 0, 100, option, -1.45F, detector);
        bar_controler interval = slider("interval_time", 0, 0, 20, option, -1.65F, detector);
        // Button 31 gets the scene changer and both slider handles as its code objects.
        button("button_31", 31, option, 0, -1.85F, changer.gameObject, volume.gameObject, interval.gameObject);
        button iap = button("iap_button", 32, option, 0, -2.2F);
        purchase_button purchase = iap.gameObject.AddComponent<purchase_button>();
        purchase.product_id = "ad_free";
        // A failed purchase is passed as a delegate to the google_function instance on the control
        // object.
        purchase.purchase_failed = google.ad_free_purchase_failed;
        menu.iap_button = iap.gameObject;

        // The about page is at x 3.36 with bottom_y 1.0.
        GameObject about = page("about", 2, 3.36F, 1.0F, detector, control);
        button("button_51", 51, about, 0, 0.3F, control, detector);
        button("button_52", 52, about, 0, 0, control, detector);
        // Button 53 gets the option page, the page button bar, the camera and the detector.
        button("button_53", 53, about, 0, -0.3F, option, page_buttons, main_camera, detector);

        slide_hint hint = obj("slide_hint").AddComponent<slide_hint>();
        hint.MC_object = control;
        hint.slide_anima = image("slide_anima", main_camera, 0, -0.9F, false);
        hint.option = option;
        hint.about = about;
        // bar_0 is an inactive empty object named "null".
        hint.bar_0 = obj("null", null, 0, 0, false);

        // Escape type 2 gets the control object and the info window.
        escape_button(2, control, window);
    }

    static GameObject page(string name, int index, float x, float bottom_y, GameObject detector, GameObject control)
    {
        // The page is made at its x and at y 0, with no parent.
        GameObject made = obj(name, null, x, 0);
        page_slide slide = made.AddComponent<page_slide>();
        slide.SD_object = detector;
        slide.MC_object = control;
        slide.page_index = index;
        slide.bottom_y = bottom_y;
        return made;
    }

    // A slider: its handle starts at the right end of a track of width 1 centred on back_line.
    static bar_controler slider(string pref, int type, int min, int max, GameObject page, float y, GameObject detector)
    {
        GameObject handle = image(pref + "_bar", page, 0.5F, y);
        // A 0.1 square collider on the handle.
        handle.AddComponent<BoxCollider2D>().size = new Vector2(0.1F, 0.1F);
        bar_controler bar = handle.AddComponent<bar_controler>();
        bar.back_line = image(pref + "_line", page, 0, y);
        bar.SD_object = detector;
        bar.PS_object = page;
        bar.player_prefs = pref;
        bar.type = type;
        bar.min_value = min;
        bar.max_value = max;
        bar.number_img = sprites("number_img", 10);
        // Type 1 adds a hundreds digit at 0.6 and a percent sign at 0.75; type 0 has only the tens
        // and units digits at 0.65 and 0.7.
        if (type == 1)
        {
            bar.number_100 = renderer(pref + "_100", page, 0.6F, y);
        }
        bar.number_10 = renderer(pref + "_10", page, 0.65F, y);
        bar.number_01 = renderer(pref + "_01", page, 0.7F, y);
        if (type == 1)
        {
            bar.number_percnet = image(pref + "_percent", page, 0.75F, y);
        }
        return bar;
    }

    // The bar that menu_control copies for each stage; only the seven whole-tone keyboard slots are
    // set, each with a child for its sign or, on levels of 70 and up, its black key.
    static GameObject stage_bar_prefab()
    {
        GameObject bar = engine.prefab("stage_bar");
        bar.AddComponent<SpriteRenderer>().sprite = new Sprite("stage_bar");
        stage_bar stage = bar.AddComponent<stage_bar>();
        stage.level_name = obj("level_name", bar, -0.45F, 0);
        stage.level_ = image("level_", stage.level_name, 0, 0);
        stage.level_10 = renderer("level_10", stage.level_name, 0.05F, 0);
        stage.level_01 = renderer("level_01", stage.level_name, 0.1F, 0);
        // Semitone indices of the seven slots. Slot i sits at x -0.2 plus 0.05 times i and fills
        // scale_info_img at that semitone, so slot 2 at x -0.1 goes in index 4.
        int[] whole_tone = { 0, 2, 4, 5, 7, 9, 11 };
        for (int i = 0; i < whole_tone.Length; i++)
        {
            GameObject key = renderer("scale_info_img_" + whole_tone[i], bar, -0.2F + 0.05F * i, 0);
            // Each slot gets a child renderer, 0.025 to the right and 0.03 up.
            renderer("scale_info_sign_" + whole_tone[i], key, 0.025F, 0.03F);
            stage.scale_info_img[whole_tone[i]] = key;
        }
        stage.rank_img = image("rank_img", bar, 0.45F, 0);
        stage.second_record = obj("second_record", bar, 0.25F, 0);
        stage.record_10 = renderer("record_10", stage.second_record, 0, 0);
        stage.record_01 = renderer("record_01", stage.second_record, 0.05F, 0);
        stage.second_none = image("second_none", bar, 0.25F, 0);
        // The sprite sets have fixed counts, for example 10 level digits and 4 rank medals.
        stage.level_number = sprites("level_number", 10);
        stage.level_number_2 = sprites("level_number_2", 11);
        stage.scale_info_dark = sprites("scale_info_dark", 9);
        stage.scale_info_light = sprites("scale_info_light", 9);
        stage.scale_info_dark_2 = sprites("scale_info_dark_2", 8);
        stage.scale_info_light_2 = sprites("scale_info_light_2", 8);
        stage.rank_medal = sprites("rank_medal", 4);
        stage.time_number = sprites("time_number", 10);
        stage.special_stage = sprites("special_stage", 4);
        return bar;
    }
}
