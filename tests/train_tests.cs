/*
 * Drives practice and test rounds in the Train scene and checks what is played, lit, counted and
 * stored. to_train walks from a fresh start through Title and Menu into a stage. answer taps the
 * key whose index equals the trainer's current question. trainer looks up the train_control on
 * control_code at each use, so it belongs to whichever scene is loaded. Expected sounds are
 * matched as printed lines: "sound: ", the clip name and the volume.
 */
using System;
using UnityEngine;
using Xunit;

public class train_tests
{
    /// <summary>
    /// Note names by question index, used to build the expected tone clip: question 2 in octave 4
    /// gives tone_d4.
    /// </summary>
    static readonly string[] note = { "c", "cd", "d", "de", "e", "f", "fg", "g", "ga", "a", "ab", "b" };

    // From the start into Train through the Menu, the bar's stage in practice (101) or test (102),
    // until the scale has played; before changes the stored values once the defaults are written.
    public static player to_train(string bar, int button, Action before = null)
    {
        player p = new player().run("wait 1.1");
        before?.Invoke();
        return p.run("tap button_41", "wait 1.5", "tap " + bar, "tap button_" + button, "wait 1.1");
    }

    public static train_control trainer { get { return player.find<train_control>("control_code"); } }

    public static player answer(player p)
    {
        return p.run("tap keyboard_" + trainer.get_current_quest());
    }

    [Fact]
    public void practice_plays_the_scale_then_asks_and_a_right_answer_moves_on_after_the_interval()
    {
        player p = to_train("bar_3(Clone)", 101);
        Assert.Equal("sound: scale_c 0.8", p.lines[^1]);
        Assert.Equal("key_color_0", player.sprite("hint_color"));
        Assert.Null(GameObject.Find("keyboard_1").transform.GetChild(1).GetComponent<SpriteRenderer>().sprite);
        p.run("wait 0.35");
        Assert.True(GameObject.Find("keyboard_0").transform.GetChild(2).GetComponent<SpriteRenderer>().color.a > 0.5F);

        p.run("wait 3");
        int quest = trainer.get_current_quest();
        // Stage bar_3 asks only question 0 or 2.
        Assert.Contains(quest, new[] { 0, 2 });
        Assert.Equal("sound: tone_" + note[quest] + "4 0.8", p.lines[^1]);
        answer(p);
        // A right answer plays the asked tone again, adds to correct_total and fades the hint.
        Assert.Equal("sound: tone_" + note[quest] + "4 0.8", p.lines[^1]);
        Assert.Equal(1, PlayerPrefs.GetInt("correct_total"));
        Assert.True(trainer.hint_alpha < 100);
        Assert.Equal("brink_color_" + quest, player.sprite("brink_1"));
        Assert.Equal("engoraging_words_img_3", player.sprite("encourage"));
        p.run("wait 0.4");
        answer(p);
        // A second tap during the pause is not counted.
        Assert.Equal(1, PlayerPrefs.GetInt("correct_total"));
        int heard = p.lines.Count;
        p.run("wait 0.5");
        Assert.Equal(heard, p.lines.Count);
        p.run("wait 0.2");
        Assert.StartsWith("sound: tone_", p.lines[^1]);
        // Nothing plays 0.9 s after the right answer and one tone has played by 1.1 s, so the next
        // question comes in between.
        Assert.Equal(heard + 1, p.lines.Count);
    }

    [Fact]
    public void a_wrong_answer_brings_the_hint_back()
    {
        player p = to_train("bar_3(Clone)", 101).run("wait 3");
        answer(p).run("wait 1.1");
        int faded = trainer.hint_alpha;
        p.run("tap keyboard_" + (trainer.get_current_quest() == 0 ? 2 : 0));
        // A wrong answer raises hint_alpha by 5, and keyboard_0's hint alpha shows it over 100: 40
        // becomes 45 and alpha 0.45.
        Assert.Equal(faded + 5, trainer.hint_alpha);
        Assert.Equal((faded + 5) / 100F, GameObject.Find("keyboard_0").transform.GetChild(1).GetComponent<SpriteRenderer>().color.a, 2);
    }

    [Fact]
    public void next_button_mode_waits_for_button_1_and_at_once_mode_asks_straight_away()
    {
        player p = to_train("bar_3(Clone)", 101, () => PlayerPrefs.SetInt("play_mode", 1)).run("wait 3");
        answer(p).run("wait 2");
        // In play_mode 1, after a right answer the replay button becomes a next button, and the
        // next question comes only when it is tapped.
        Assert.Equal("next_img", player.sprite("again_button"));
        Assert.True(player.active("corrcet_icon"));
        int heard = p.lines.Count;
        p.run("tap again_button");
        Assert.Equal(heard + 1, p.lines.Count);
        Assert.Equal("again_img", player.sprite("again_button"));

        PlayerPrefs.SetInt("play_mode", 2);
        heard = p.lines.Count;
        // After the switch to play_mode 2 mid-round, a right answer is followed at once by exactly
        // one printed line.
        answer(p);
        Assert.Equal(heard + 1, p.lines.Count);
    }

    [Fact]
    public void ten_right_answers_with_the_hint_faded_show_the_test_button()
    {
        // With interval_time 0 the next question follows each answer at once, so the answers need
        // no waits.
        player p = to_train("bar_3(Clone)", 101, () => PlayerPrefs.SetInt("interval_time", 0)).run("wait 3");
        while (trainer.hint_alpha > 0)
        {
            answer(p);
        }
        for (int i = 0; i < 8; i++)
        {
            answer(p);
        }
        Assert.False(player.active("test_button"));
        // Eight answers after the hint reaches 0 leave test_button hidden; the ninth shows it,
        // making ten with the answer that reached 0.
        answer(p);
        Assert.True(player.active("test_button"));
        p.run("tap test_button", "wait 0.6");
        Assert.Equal("scene: Train", p.lines.FindLast(l => l.StartsWith("scene:")));
        Assert.Equal(1, PlayerPrefs.GetInt("practice_or_test"));
    }

    [Fact]
    public void background_mode_2_splits_a_semitone_into_its_neighbours_and_names_show_two_syllables()
    {
        // Tapping keyboard_1, between keys 0 and 2, colours the two background halves with the
        // colours of 0 and 2, at alpha 0.125 - 0.005 * 3 = 0.11.
        player p = to_train("bar_3(Clone)", 101, () => PlayerPrefs.SetInt("background_hint_mode", 2)).run("tap keyboard_1");
        Assert.Equal("bg_color_0", player.sprite("bg_color_1"));
        Assert.Equal("bg_color_2", player.sprite("bg_color_2"));
        Assert.Equal(0.125F - 0.005F * 3, player.find<SpriteRenderer>("bg_color_1").color.a, 3);
        Assert.Equal("sing_name_0", player.find<SpriteMask>("name_display").sprite.name);
        Assert.Equal("sing_name_1", GameObject.Find("name_hint").transform.GetChild(1).GetComponent<SpriteMask>().sprite.name);
    }

    [Fact]
    public void buttons_replay_the_question_and_the_scale_and_exit_and_back_key_go_to_menu()
    {
        player p = to_train("bar_3(Clone)", 101, () => PlayerPrefs.SetInt("sound_volume", 50)).run("wait 3");
        string question = p.lines[^1];
        // Volume 50 prints as 0.5, and the default 80 prints as 0.8, so the printed volume is
        // sound_volume / 100.
        Assert.EndsWith(" 0.5", question);
        p.run("tap again_button");
        Assert.Equal(question, p.lines[^1]);
        p.run("tap scale_button");
        Assert.Equal("sound: scale_c 0.5", p.lines[^1]);
        p.run("tap exit_button", "wait 0.6");
        Assert.Equal("scene: Menu", p.lines[^1]);

        p.run("wait 0.6", "tap bar_3(Clone)", "tap button_101", "wait 0.6", "key escape", "wait 0.6");
        Assert.Equal("scene: Menu", p.lines[^1]);
    }

    [Fact]
    public void beginner_tap_hint_fades_in_over_the_asked_key_until_five_right_answers()
    {
        // Leaving the question unanswered for 3.2 s brings in the tap hint above the asked key;
        // with five right answers stored, the next round has none.
        player p = to_train("bar_3(Clone)", 101).run("wait 3", "wait 3.2");
        Vector3 key = GameObject.Find("keyboard_" + trainer.get_current_quest()).transform.position;
        Assert.Equal(key.x, GameObject.Find("tap_hint").transform.position.x);
        Assert.True(player.find<SpriteRenderer>("tap_hint_image").color.a > 0);

        PlayerPrefs.SetInt("correct_total", 5);
        p.run("tap exit_button", "wait 0.6", "tap bar_3(Clone)", "tap button_101", "wait 0.6");
        Assert.False(player.active("tap_hint"));
    }

    [Fact]
    public void keys_are_laid_out_and_named_for_the_chosen_key()
    {
        player p = to_train("bar_3(Clone)", 101, () => PlayerPrefs.SetInt("change_key", 7));
        Assert.Equal("sound: scale_b 0.8", p.lines[^1]);
        p.run("tap keyboard_0", "tap keyboard_1");
        // With change_key 7 the row starts on b in octave 3 and the next key is c4, so the octave
        // number rises at c.
        Assert.Equal("sound: tone_b3 0.8", p.lines[^2]);
        Assert.Equal("sound: tone_c4 0.8", p.lines[^1]);

        p = to_train("bar_3(Clone)", 101, () => PlayerPrefs.SetInt("change_key", 12));
        Assert.Equal("sound: scale_de 0.8", p.lines[^1]);
        p.run("tap keyboard_0", "tap keyboard_11");
        Assert.Equal("sound: tone_de4 0.8", p.lines[^2]);
        // With change_key 12 the row spans de4 to d5, and keyboard_1's x is one thirteenth of 1.2
        // to the right of -0.6.
        Assert.Equal("sound: tone_d5 0.8", p.lines[^1]);
        Assert.Equal(-0.55F, GameObject.Find("keyboard_0").transform.position.y);
        Assert.Equal(-0.6F + 1.2F / 13, GameObject.Find("keyboard_1").transform.position.x, 4);
    }

    [Fact]
    public void octave_rules_shift_the_question_and_the_keys()
    {
        player p = to_train("bar_18(Clone)", 101).run("wait 3");
        int quest = trainer.get_current_quest();
        // bar_18 asks and answers in octave 5, and bar_20 asks in octave 3, where bar_3 uses 4.
        Assert.Equal("sound: tone_" + note[quest] + "5 0.8", p.lines[^1]);
        answer(p);
        Assert.Equal("sound: tone_" + note[quest] + "5 0.8", p.lines[^1]);

        p = to_train("bar_20(Clone)", 101).run("wait 3");
        Assert.Equal("sound: tone_" + note[trainer.get_current_quest()] + "3 0.8", p.lines[^1]);
    }

    [Fact]
    public void chord_mode_plays_the_chord_and_lights_its_three_keys()
    {
        player p = to_train("bar_3(Clone)", 101, () => PlayerPrefs.SetInt("scale_or_chord", 1));
        Assert.Equal("chord_button", player.sprite("scale_button"));
        p.run("wait 0.1");
        Assert.Equal("sound: chord_c 0.8", p.lines[^1]);
        // Keys update in no set order: a copy of key 0 updates after key 7, the last of its group.
        GameObject key_0 = GameObject.Find("keyboard_0");
        UnityEngine.Object.Instantiate(key_0, key_0.transform.position, Quaternion.identity);
        UnityEngine.Object.Destroy(key_0);
        p.run("wait 0.3");
        // Keys 0 and 4 of the c chord light up; key 5, outside it, does not.
        Assert.True(GameObject.Find("keyboard_0").transform.GetChild(2).GetComponent<SpriteRenderer>().color.a > 0.5F);
        Assert.True(GameObject.Find("keyboard_4").transform.GetChild(2).GetComponent<SpriteRenderer>().color.a > 0.5F);
        Assert.False(GameObject.Find("keyboard_5").transform.GetChild(2).GetComponent<SpriteRenderer>().color.a > 0.5F);
    }

    [Fact]
    public void custom_stage_trains_over_the_custom_key_with_the_custom_rule()
    {
        player p = new player().run("wait 1.1");
        PlayerPrefs.SetString("custom_key", "000000000001");
        PlayerPrefs.SetInt("custom_rule", 2);
        p.run("tap button_41", "wait 1.5", "tap bar_23(Clone)", "tap ok_button", "tap ok_button", "wait 4.1");
        Assert.Equal("sound: tone_b5 0.8", p.lines[^1]);
    }

    [Fact]
    public void test_round_runs_the_timer_loses_hearts_and_ends_on_time_with_the_record()
    {
        player p = to_train("bar_22(Clone)", 102).run("wait 3");
        Assert.True(player.active("life_heart"));
        Assert.False(player.active("tap_hint"));
        // In a test round no hint colour shows on the keys, and the limit starts at 5.0 s.
        Assert.Equal(0, GameObject.Find("keyboard_0").transform.GetChild(1).GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(5.0F, trainer.test_time, 3);
        answer(p).run("wait 1.1");
        Assert.Equal(4.8F, trainer.test_time, 3);
        p.run("wait 1");
        // One second into a 4.8 s limit, about 1 - 1 / 4.8 ≈ 0.79 of the time bar remains.
        Assert.InRange(GameObject.Find("time_hp").transform.localScale.x, 0.7F, 0.85F);

        // Adding 1 modulo 12 always picks a key other than the asked one: question 11 taps
        // keyboard_0.
        p.run("tap keyboard_" + (trainer.get_current_quest() + 1) % 12);
        Assert.Equal("heart_dark", player.sprite("heart_2"));
        Assert.Equal("heart_1", player.sprite("heart_1"));
        p.run("wait 4.4");
        Assert.Equal("scene: Result", p.lines[^1]);
        // 1 s plus 4.4 s without a right answer runs past the 4.8 s limit; the stored record is
        // that limit in tenths, 48.
        Assert.Equal(48, PlayerPrefs.GetInt("record_now"));
    }

    [Fact]
    public void three_wrong_answers_end_the_test_but_taps_in_the_pause_cost_nothing()
    {
        player p = to_train("bar_22(Clone)", 102).run("wait 3");
        int wrong = (trainer.get_current_quest() + 1) % 12;
        answer(p).run("tap keyboard_" + wrong, "tap keyboard_" + wrong);
        // The two wrong taps come in the pause before the next question and leave heart_2 lit.
        Assert.Equal("heart_2", player.sprite("heart_2"));
        p.run("wait 1.1");
        wrong = (trainer.get_current_quest() + 1) % 12;
        p.run("tap keyboard_" + wrong, "tap keyboard_" + wrong, "tap keyboard_" + wrong, "wait 0.6");
        // Three wrong taps on one question end the round, with the 4.8 s limit stored as record
        // 48.
        Assert.Equal("scene: Result", p.lines[^1]);
        Assert.Equal(48, PlayerPrefs.GetInt("record_now"));
    }

    [Fact]
    public void a_slow_answer_or_a_limit_of_3_s_shortens_the_limit_by_a_tenth_only()
    {
        player p = to_train("bar_22(Clone)", 102).run("wait 3", "wait 2.5");
        answer(p).run("wait 1.1");
        // Answering 2.5 s into the question takes only 0.1 s off the limit, 5.0 to 4.9.
        Assert.Equal(4.9F, trainer.test_time, 3);
        trainer.test_time = 3.0F;
        answer(p).run("wait 1.1");
        // At a limit of 3.0 s even a quick answer takes off only 0.1 s.
        Assert.Equal(2.9F, trainer.test_time, 3);
    }
}
