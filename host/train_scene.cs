/*
 * Builds the training scene. Its control object holds train_control, which gets a key prefab,
 * range anchors, hint objects, buttons and sprites. The background, note and name hints each pair
 * a script with renderers it fills from twelve-entry color sets. The audio object gets clips for
 * every note: one scale and one chord clip each, and tones in octaves 2 to 6.
 */
using UnityEngine;
using static build;

static partial class scenes
{
    /// <summary>
    /// The twelve semitones from c, with each sharp named by its two neighbours (c-d is "cd"); the
    /// index is the semitone.
    /// </summary>
    static readonly string[] note = { "c", "cd", "d", "de", "e", "f", "fg", "g", "ga", "a", "ab", "b" };

    static void train()
    {
        camera();
        GameObject control = obj("control_code");
        train_control train = control.AddComponent<train_control>();
        train.keyboard = keyboard_prefab();
        // Two anchors at x -0.6 that train_control reads key positions from.
        train.key_range_w = obj("key_range_w", null, -0.6F, -0.8F);
        train.key_range_h = obj("key_range_h", null, -0.6F, -0.55F);
        train.chord_button = new Sprite("chord_button");
        train.heart_dark = new Sprite("heart_dark");
        train.next_img = new Sprite("next_img");
        train.again_img = new Sprite("again_img");
        train.engoraging_words_img = sprites("engoraging_words_img", 4);

        GameObject background = obj("background");
        background_hint hint = background.AddComponent<background_hint>();
        hint.bg_color = sprites("bg_color", 12);
        hint.brink_color = sprites("brink_color", 12);
        hint.bg_color_1 = renderer("bg_color_1", background, -0.4F, 0);
        hint.bg_color_2 = renderer("bg_color_2", background, 0.4F, 0);
        hint.brink_1 = renderer("brink_1", background, -0.7F, 0);
        hint.brink_2 = renderer("brink_2", background, 0.7F, 0);
        hint.name_hint = renderer("name_hint", background, 0, 0.2F);
        // name_hint is added to the same object as the renderer it sits on, with two mask
        // children.
        name_hint name_hint = hint.name_hint.AddComponent<name_hint>();
        animator(hint.name_hint, null);
        name_hint.key_color = sprites("key_color", 12);
        name_hint.note_name = sprites("note_name", 9);
        name_hint.sing_name = sprites("sing_name", 7);
        name_hint.name_display = obj("name_display", hint.name_hint);
        name_hint.name_display.AddComponent<SpriteMask>();
        name_hint.name_display_2 = obj("name_display_2", hint.name_hint);
        name_hint.name_display_2.AddComponent<SpriteMask>();

        train.note_hint = obj("note_hint", null, 0, 0.5F);
        image_hint note_hint = train.note_hint.AddComponent<image_hint>();
        animator(train.note_hint, null);
        note_hint.color = sprites("color", 12);
        note_hint.hint_1 = renderer("hint_1", train.note_hint);
        note_hint.hint_2 = renderer("hint_2", train.note_hint);

        // The hearts start hidden: three at x -0.2, 0 and 0.2, plus an inactive effect image, each
        // heart with an empty animator.
        train.life_heart = obj("life_heart", null, 0, 1.0F, false);
        for (int i = 0; i < 3; i++)
        {
            animator(image("heart_" + i, train.life_heart, -0.2F + 0.2F * i, 0), null);
        }
        image("heart_effect", train.life_heart, 0, 0, false);

        // Buttons 1 to 3 sit in a row at y -1.2, and all three get the control object.
        train.again_button = button("again_button", 1, null, -0.5F, -1.2F, control).gameObject;
        train.scale_button = button("scale_button", 2, null, 0, -1.2F, control).gameObject;
        button("exit_button", 3, null, 0.5F, -1.2F, control);
        // The test button carries no code object and is hidden at the start.
        train.test_button = button("test_button", 4, null, 0, -1.0F).gameObject;
        train.test_button.SetActive(false);
        train.corrcet_icon = image("corrcet_icon", null, 0, 0.5F, false);

        train.scale_play = obj("scale_play", null, 0, 0, false);
        train.scale_play.AddComponent<anima>();
        // The scale clip calls scale_play at 0, then scale_play_tone for semitones 0, 2, 4, 5, 7,
        // 9 and 11 every 0.3 seconds, from 0.3 to 2.1.
        var scale_clip = clip("scale_play", 2.4F, (0, "scale_play", 0));
        int[] scale_keys = { 0, 2, 4, 5, 7, 9, 11 };
        for (int i = 0; i < scale_keys.Length; i++)
        {
            scale_clip.events.Add((0.3F * (i + 1), "scale_play_tone", scale_keys[i]));
        }
        // The chord clip calls the same tone method with 100, 400 and 500 at 0.3, 1.0 and 1.7
        // seconds.
        animator(train.scale_play, null, scale_clip, clip("chord_play", 2.4F, (0, "scale_play", 0), (0.3F, "scale_play_tone", 100), (1.0F, "scale_play_tone", 400), (1.7F, "scale_play_tone", 500)));

        train.encourage = renderer("encourage", null, 0, 0.8F);
        animator(train.encourage, null);

        tap_hint tap_hint = obj("tap_hint").AddComponent<tap_hint>();
        tap_hint.train_control = control;
        tap_hint.image = renderer("tap_hint_image", tap_hint.gameObject);
        // The tap hint image starts fully transparent.
        tap_hint.image.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

        image("time_hp", null, 0, 1.2F).AddComponent<time_hp>().control_code = control;

        GameObject audio = obj("train_audio");
        audio.AddComponent<AudioSource>();
        train_audio sounds = audio.AddComponent<train_audio>();
        // tones[note][octave - 2]: tones[9][2] is "tone_a4".
        AudioClip[][] tones = new AudioClip[12][];
        for (int i = 0; i < 12; i++)
        {
            sounds.scale[i] = new AudioClip("scale_" + note[i]);
            sounds.chord[i] = new AudioClip("chord_" + note[i]);
            tones[i] = new AudioClip[5];
            for (int octave = 2; octave <= 6; octave++)
            {
                tones[i][octave - 2] = new AudioClip("tone_" + note[i] + octave);
            }
        }
        // Each twelve-row entry is handed to the per-note field of the same index, so tone_a holds
        // tones[9].
        sounds.tone_c = tones[0];
        sounds.tone_cd = tones[1];
        sounds.tone_d = tones[2];
        sounds.tone_de = tones[3];
        sounds.tone_e = tones[4];
        sounds.tone_f = tones[5];
        sounds.tone_fg = tones[6];
        sounds.tone_g = tones[7];
        sounds.tone_ga = tones[8];
        sounds.tone_a = tones[9];
        sounds.tone_ab = tones[10];
        sounds.tone_b = tones[11];

        scene_changer();
        escape_button(3, control);
    }

    // The key that train_control copies twelve times, named keyboard_0..11 by its order.
    static GameObject keyboard_prefab()
    {
        // engine.prefab keeps the key out of the scene until copied.
        GameObject key = engine.prefab("keyboard");
        keyboard keyboard = key.AddComponent<keyboard>();
        // This key gets 15 key colors, while name_hint gets 12.
        keyboard.key_color = sprites("key_color", 15);
        keyboard.note_name = sprites("note_name", 9);
        keyboard.sing_name = sprites("sing_name", 7);
        keyboard.back_color = image("back_color", key);
        keyboard.hint_color = renderer("hint_color", key);
        keyboard.scale_play_color = renderer("scale_play_color", key);
        // The scale-play overlay starts fully transparent.
        keyboard.scale_play_color.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        keyboard.name_display = renderer("name_display", key, 0, 0.05F);
        keyboard.name_display_2 = renderer("name_display_2", key, 0, 0.05F);
        return key;
    }
}
