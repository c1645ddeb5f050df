/*
 * Tests of the menu scene: each makes a new player, sets any stored preferences the menu should
 * read before to_menu opens it, then drives it with text commands (tap, drag by an x and y offset,
 * wait for seconds, key) and checks positions, sprites, active flags, stored preferences and the
 * lines the run writes. The helpers x and y read an object's world position by name, and
 * shown_page names the visible information page, which keeps the assertions short.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class menu_tests
{
    static float y(string name)
    {
        return GameObject.Find(name).transform.position.y;
    }

    static float x(string name)
    {
        return GameObject.Find(name).transform.position.x;
    }

    /// <summary>
    /// Pages are checked from page_1 upward and the first active one wins; null means no page is
    /// shown.
    /// </summary>
    static string shown_page()
    {
        for (int page = 1; page <= 7; page++)
        {
            if (player.active("page_" + page))
            {
                return "page_" + page;
            }
        }
        return null;
    }

    [Fact]
    public void stage_list_shows_each_bar_with_its_level_keyboard_record_and_medal()
    {
        player p = new player();
        // Stored before the menu opens, a record of 8 shows as time_number_8 on record_01,
        // together with rank_medal_2.
        PlayerPrefs.SetInt("1_11_record", 8);
        p.to_menu();
        // 24 bars by default, bar_0 to bar_23, the last being the custom bar with sprite
        // special_stage_3.
        Assert.Equal(24, engine.roots().FindAll(o => o.name.StartsWith("bar_")).Count);
        Assert.Equal("level_number_1", player.sprite("level_10"));
        Assert.Equal("scale_info_light_0", player.sprite("scale_info_img_0"));
        Assert.Equal("time_number_8", player.sprite("record_01"));
        Assert.Equal("rank_medal_2", player.sprite("rank_img"));
        Assert.Equal("special_stage_3", player.sprite("bar_23(Clone)"));

        // Moving to page 1 and choosing keyboard 2 switches the first keyboard light to
        // scale_info_light_1 and hides second_record.
        p.run("tap button_12", "tap option_change_key_2");
        Assert.Equal("scale_info_light_1", player.sprite("scale_info_img_0"));
        Assert.False(player.active("second_record"));
    }

    [Fact]
    public void full_scale_visible_adds_fourteen_bars_before_the_custom_one()
    {
        player p = new player();
        PlayerPrefs.SetInt("full_scale_visible", 1);
        p.to_menu();
        // With full_scale_visible set there are 24 + 14 = 38 bars: bar_23 becomes a
        // special_stage_0 bar and the custom one moves to bar_37.
        Assert.Equal(38, engine.roots().FindAll(o => o.name.StartsWith("bar_")).Count);
        Assert.Equal("special_stage_0", player.sprite("bar_23(Clone)"));
        Assert.Equal("special_stage_3", player.sprite("bar_37(Clone)"));
    }

    [Fact]
    public void dragging_scrolls_the_list_with_fling_between_its_ends_and_opens_no_window()
    {
        // A drag of 0.5 up lifts bar_0 past 1.3 at release; two more seconds carry it over 0.5
        // further, so the list keeps moving after the pointer lets go. Bars stay 0.3 apart,
        // checked to three decimals.
        player p = new player().to_menu().run("drag bar_5(Clone) 0 0.5");
        float released = y("bar_0(Clone)");
        Assert.True(released > 1.3F);
        p.run("wait 2");
        Assert.True(y("bar_0(Clone)") > released + 0.5F);
        Assert.False(player.active("info_window"));
        Assert.Equal(y("bar_0(Clone)") - 0.3F, y("bar_1(Clone)"), 3);

        // The ends clamp the list: dragging 5 down stops bar_0 at 0.9, and dragging 30 up stops
        // the last bar at -1.1, which puts bar_0 at -1.1 + 0.3 × 23 = 5.8.
        p.run("drag bar_5(Clone) 0 -5", "wait 2");
        Assert.Equal(0.9F, y("bar_0(Clone)"), 3);
        p.run("drag bar_5(Clone) 0 30", "wait 3");
        Assert.Equal(-1.1F + 0.3F * 23, y("bar_0(Clone)"), 3);
        Assert.Equal(-1.1F, y("bar_23(Clone)"), 3);
    }

    [Fact]
    public void a_tapped_bar_opens_page_1_and_practice_exit_and_test_answer_it()
    {
        // Opening bar 3 stores level_key 101000000000 and level_name 21 and turns
        // menu_control.enable off.
        player p = new player().to_menu().run("tap bar_3(Clone)");
        Assert.Equal("page_1", shown_page());
        Assert.False(player.active("ok_button"));
        Assert.Equal("101000000000", PlayerPrefs.GetString("level_key"));
        Assert.Equal(21, PlayerPrefs.GetInt("level_name"));
        Assert.False(player.find<menu_control>("control_code").enable);

        // button_100 closes the window within 0.4 s and turns enable back on.
        p.run("tap button_100", "wait 0.4");
        Assert.False(player.active("info_window"));
        Assert.True(player.find<menu_control>("control_code").enable);

        // p.lines[3] holds the scene load that button_102 requests after 0.6 s; practice_or_test
        // and level_rule are stored for that scene.
        p.run("tap bar_12(Clone)", "tap button_102", "wait 0.6");
        Assert.Equal("scene: Train", p.lines[3]);
        Assert.Equal(1, PlayerPrefs.GetInt("practice_or_test"));
        Assert.Equal(1, PlayerPrefs.GetInt("level_rule"));
    }

    [Fact]
    public void back_key_closes_the_open_window_and_otherwise_goes_to_title()
    {
        // Escape with the window open only closes it: the scene lines still number three, and only
        // the second escape adds scene: Title.
        player p = new player().to_menu().run("tap bar_3(Clone)", "key escape", "wait 0.6");
        Assert.False(player.active("info_window"));
        Assert.Equal(3, p.lines.FindAll(l => l.StartsWith("scene:")).Count);
        p.run("key escape", "wait 0.6");
        Assert.Equal("scene: Title", p.lines.FindLast(l => l.StartsWith("scene:")));
    }

    [Fact]
    public void page_buttons_ease_the_camera_to_their_page()
    {
        // The camera eases rather than jumps: just after the tap it lies strictly between 0 and
        // 1.68, and one second later it sits on 1.68. Pages are 1.68 apart, so button_13 goes to 2
        // × 1.68 = 3.36 and button_11 back to 0.
        player p = new player().to_menu().run("tap button_12");
        Assert.InRange(x("Main Camera"), 0.01F, 1.67F);
        p.run("wait 1");
        Assert.Equal(1.68F, x("Main Camera"));
        Assert.Equal(1, player.find<menu_control>("control_code").page_select);
        p.run("tap button_13", "wait 1");
        Assert.Equal(3.36F, x("Main Camera"));
        p.run("tap button_53", "wait 1");
        Assert.Equal(1.68F, x("Main Camera"));
        Assert.Equal(3.0F, y("option"));
        p.run("tap button_11", "wait 1");
        Assert.Equal(0, x("Main Camera"));
    }

    [Fact]
    public void page_buttons_wait_while_a_window_is_open()
    {
        // With the window from bar 3 still open, button_12 neither moves the camera nor changes
        // page_select.
        new player().to_menu().run("tap bar_3(Clone)", "tap button_12", "wait 1");
        Assert.Equal(0, x("Main Camera"));
        Assert.Equal(0, player.find<menu_control>("control_code").page_select);
    }

    [Fact]
    public void pages_scroll_and_the_slide_hint_shows_after_5_s_until_the_page_is_dragged_up()
    {
        // The hint is still hidden at 4 s and shown by 5.2 s.
        player p = new player().to_menu().run("tap button_12", "wait 4");
        Assert.False(player.active("slide_anima"));
        p.run("wait 1.2");
        Assert.True(player.active("slide_anima"));
        // Dragging an option up by 0.5 scrolls the page (option above 0.4) and hides the hint; the
        // hint shows again on page 0 after six seconds, but back on page 1 six seconds bring no
        // hint, so the drag is remembered.
        p.run("drag option_name_mode_0 0 0.5");
        Assert.True(y("option") > 0.4F);
        Assert.False(player.active("slide_anima"));
        p.run("tap button_11", "wait 6");
        Assert.True(player.active("slide_anima"));
        p.run("tap button_12", "wait 6");
        Assert.False(player.active("slide_anima"));
    }

    [Fact]
    public void an_option_sets_its_value_and_lights_up()
    {
        // Waiting one second lets the lights settle: the chosen option's first child reaches alpha
        // 1, to two decimals, and option 0's falls to 0 or below.
        player p = new player().to_menu().run("tap button_12", "tap option_play_mode_2", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("play_mode"));
        Assert.Equal(1, player.find<SpriteRenderer>("option_play_mode_2").transform.GetChild(0).GetComponent<SpriteRenderer>().color.a, 2);
        Assert.True(player.find<SpriteRenderer>("option_play_mode_0").transform.GetChild(0).GetComponent<SpriteRenderer>().color.a <= 0);

        // The hint options store under background_hint_mode, not under their own name, and 0 can
        // be chosen back.
        p.run("tap option_name_hint_mode_3");
        Assert.Equal(3, PlayerPrefs.GetInt("background_hint_mode"));
        p.run("tap option_name_hint_mode_0");
        Assert.Equal(0, PlayerPrefs.GetInt("background_hint_mode"));
    }

    [Fact]
    public void full_scale_option_stays_locked_until_level_1_is_cleared()
    {
        // Without major_scale_clear the option opens page_2 and leaves full_scale_visible at 0;
        // once it is set, the same tap stores 1 and reloads Menu after 0.6 s.
        player p = new player().to_menu().run("tap button_12", "tap option_full_scale_visible_1");
        Assert.Equal("page_2", shown_page());
        Assert.Equal(0, PlayerPrefs.GetInt("full_scale_visible"));

        p.run("tap ok_button", "wait 0.4");
        PlayerPrefs.SetInt("major_scale_clear", 1);
        p.run("tap option_full_scale_visible_1", "wait 0.6");
        Assert.Equal(1, PlayerPrefs.GetInt("full_scale_visible"));
        Assert.Equal("scene: Menu", p.lines[3]);
    }

    [Fact]
    public void sliders_snap_to_steps_show_their_digits_and_button_31_moves_them_back()
    {
        // Button 31 puts the volume at 80 with the bar at x 1.98, and 50 sits at 1.68, so one unit
        // is 0.01 of x; starting from 80, the -0.33 drag reaches about 47 and snaps to 50. The
        // hundreds digit has no sprite for 50 and the tens digit shows 5.
        player p = new player().to_menu().run("tap button_12", "drag sound_volume_bar -0.33 0");
        Assert.Equal(50, PlayerPrefs.GetInt("sound_volume"));
        Assert.Equal(1.68F, x("sound_volume_bar"), 4);
        Assert.Equal(0.1F, player.find<BoxCollider2D>("sound_volume_bar").size.x);
        Assert.Null(player.sprite("sound_volume_100"));
        Assert.Equal("number_img_5", player.sprite("sound_volume_10"));

        // interval_time_01 is the ones digit, showing the 2 of 12.
        p.run("drag interval_time_bar 0.12 0");
        Assert.Equal(12, PlayerPrefs.GetInt("interval_time"));
        Assert.Equal(1.78F, x("interval_time_bar"), 4);
        Assert.Equal("number_img_2", player.sprite("interval_time_01"));

        // button_31 returns both sliders: the volume to 80 at 1.98 and the interval bar to 1.68.
        p.run("tap button_31");
        Assert.Equal(80, PlayerPrefs.GetInt("sound_volume"));
        Assert.Equal(1.98F, x("sound_volume_bar"), 4);
        Assert.Equal(1.68F, x("interval_time_bar"), 4);
    }

    [Fact]
    public void custom_keys_toggle_but_never_the_last_one_and_octave_buttons_pick_a_rule()
    {
        // Turning off keys 0 and 4 leaves only key 7 in the twelve-character string; tapping key
        // 7, now the last one on, changes nothing and it stays lit.
        player p = new player().to_menu().run("tap button_12", "tap custom_key_0", "tap custom_key_4");
        Assert.Equal("000000010000", PlayerPrefs.GetString("custom_key"));
        p.run("tap custom_key_7");
        Assert.Equal("000000010000", PlayerPrefs.GetString("custom_key"));
        Assert.Equal("img_light", player.sprite("custom_key_7"));

        // Tapping octave 0 stores rule 5; octave 1 followed by octave 0 again ends at rule 0.
        p.run("tap custom_octave_0");
        Assert.Equal(5, PlayerPrefs.GetInt("custom_rule"));
        p.run("tap custom_octave_1", "tap custom_octave_0");
        Assert.Equal(0, PlayerPrefs.GetInt("custom_rule"));
    }

    [Fact]
    public void custom_bar_shows_a_rewarded_ad_then_trains_on_the_custom_key_and_rule()
    {
        // Key 1 added to keys 0, 4 and 7 gives level_key 110010010000, and octave 2 gives
        // level_rule 3.
        player p = new player().to_menu().run("tap button_12", "tap custom_key_1", "tap custom_octave_2", "tap button_11", "wait 1", "tap bar_23(Clone)");
        Assert.Equal("page_3", shown_page());
        // The ad stub finishes every ad, so ok on page_3 shows it and moves to page_4; the next ok
        // loads Train with practice_or_test 0.
        p.run("tap ok_button");
        Assert.Contains("ad: rewardedVideo", p.lines);
        Assert.Equal("page_4", shown_page());
        p.run("tap ok_button", "wait 0.6");
        Assert.Equal("scene: Train", p.lines[^1]);
        Assert.Equal("110010010000", PlayerPrefs.GetString("level_key"));
        Assert.Equal(3, PlayerPrefs.GetInt("level_rule"));
        Assert.Equal(0, PlayerPrefs.GetInt("practice_or_test"));
    }

    [Fact]
    public void custom_bar_shows_page_6_when_no_ad_is_ready_and_page_4_when_ads_are_bought()
    {
        player p = new player().to_menu();
        // With the ad service not initialised no ad is ready, so ok opens page_6, prints the
        // failure and leaves show_infobox at 0.
        UnityEngine.Advertisements.Advertisement.initialized = false;
        p.run("tap bar_23(Clone)", "tap ok_button");
        Assert.Equal("page_6", shown_page());
        Assert.Contains("print: rewardedvideo fail", p.lines);
        Assert.Equal(0, PlayerPrefs.GetInt("show_infobox"));

        p.run("tap ok_button", "wait 0.4");
        // Once ad_free_version is set, the custom bar goes straight to page_4 without page_3.
        PlayerPrefs.SetInt("ad_free_version", 1);
        p.run("tap bar_23(Clone)");
        Assert.Equal("page_4", shown_page());
    }

    [Fact]
    public void ad_free_button_asks_the_store_which_answers_unpaid_and_a_completed_purchase_unlocks()
    {
        // The stub store declines every purchase, so the button stays and nothing is unlocked;
        // calling ad_free_purchase_complete directly then gives page_7 within 0.1 s, sets
        // ad_free_version and hides the button.
        player p = new player().to_menu().run("tap button_12", "tap iap_button");
        Assert.Contains("print: iap failed.", p.lines);
        Assert.Equal(0, PlayerPrefs.GetInt("ad_free_version"));
        Assert.True(player.active("iap_button"));

        player.find<google_function>("control_code").ad_free_purchase_complete(new Product("ad_free"));
        p.run("wait 0.1");
        Assert.Equal("page_7", shown_page());
        Assert.Equal(1, PlayerPrefs.GetInt("ad_free_version"));
        Assert.False(player.active("iap_button"));
    }

    [Fact]
    public void rating_window_shows_once_and_rating_and_feedback_links_open()
    {
        player p = new player();
        PlayerPrefs.SetInt("rating_info", 1);
        p.to_menu();
        Assert.Equal("page_5", shown_page());
        Assert.Equal(2, PlayerPrefs.GetInt("rating_info"));
        p.run("tap ok_button", "wait 0.4");
        Assert.Equal("url: https://play.google.com/store/apps/details?id=YOUR_APP_ID", p.lines[3]);
        Assert.False(player.active("info_window"));

        p.run("tap button_13", "wait 1", "tap button_52");
        Assert.Equal("url: mailto:feedback@mail.example?subject=Perfect%20Pitch!&body=Please%20enter%20your%20message%20here", p.lines[4]);
        p.run("drag button_51 0 0.2");
        Assert.Equal(5, p.lines.Count);
    }
}
