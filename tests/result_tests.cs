/*
 * Plays test rounds through to the Result scene and checks the medal, the time digits, the stored
 * best and its flags, then when video ads and the rating window show on scene changes. finish_test
 * reaches a test round through train_tests.to_train, then rewrites the trainer's limit so the
 * round runs out at a chosen record. The tests read the outcome back from PlayerPrefs and from the
 * sprites of named objects.
 */
using System;
using UnityEngine;
using Xunit;

public class result_tests
{
    // A test round at level 1 whose time limit, in tenths of a second, runs out at record.
    static player finish_test(int record, Action before = null)
    {
        player p = train_tests.to_train("bar_22(Clone)", 102, before).run("wait 3");
        // Record 8 gives a limit of 8 / 10 + 0.001 = 0.801 s, just over the record; the two waits
        // then let the time run out and the Result scene load.
        train_tests.trainer.test_time = record / 10F + 0.001F;
        train_tests.trainer.test_time_now = 0;
        return p.run("wait 0.6", "wait 2.1");
    }

    [Fact]
    public void result_shows_the_medal_and_the_time_and_stores_a_new_best_in_red()
    {
        player p = finish_test(8);
        Assert.Equal("scene: Result", p.lines[^1]);
        // A record of 8 falls in the gold band, and its digits sit in slots 0 and 2 of both rows;
        // only the best-time row uses the red digit, because 8 is a new best.
        Assert.Equal("medal_gold_5", player.sprite("medal"));
        Assert.Equal("medal_name_img_0", player.sprite("medal_name"));
        Assert.Equal("number_0", player.sprite("reaction_time_0"));
        Assert.Equal("number_8", player.sprite("reaction_time_2"));
        Assert.Equal("number_red_8", player.sprite("fastest_record_2"));
        Assert.True(player.active("new_text"));
        Assert.Equal(8, PlayerPrefs.GetInt("1_1_record"));
        Assert.Equal(1, PlayerPrefs.GetInt("full_scale_visible"));
        Assert.Equal(1, PlayerPrefs.GetInt("major_scale_clear"));

        p.run("tap button_21", "wait 0.6");
        Assert.Equal("scene: Train", p.lines[^1]);
        Assert.True(player.active("life_heart"));
    }

    [Fact]
    public void medal_bands_turn_at_5_10_15_and_20_and_no_medal_skips_its_reveal()
    {
        // Each tuple is a record, the medal sprite and the gold_medal_cnt expected after it: 2 at
        // 5, 1 at 10, 0 from 15 on. 21 is past the last band, so no sprite shows and
        // major_scale_clear stays 0.
        var bands = new (int record, string medal, int gold)[] { (5, "medal_white_5", 2), (10, "medal_gold_5", 1), (15, "medal_sliver_5", 0), (20, "medal_bronze_5", 0), (21, null, 0) };
        foreach (var band in bands)
        {
            finish_test(band.record);
            Assert.Equal(band.medal, player.sprite("medal"));
            Assert.Equal(band.gold, PlayerPrefs.GetInt("gold_medal_cnt"));
            Assert.Equal(band.record <= 20 ? 1 : 0, PlayerPrefs.GetInt("major_scale_clear"));
        }
    }

    [Fact]
    public void a_worse_time_keeps_the_old_best()
    {
        // The best of 12 is written after the defaults, so the worse time of 30 leaves it, shows
        // no new_text, and the best row reads 1 and 2.
        finish_test(30, () => PlayerPrefs.SetInt("1_1_record", 12));
        Assert.Equal(12, PlayerPrefs.GetInt("1_1_record"));
        Assert.False(player.active("new_text"));
        Assert.Equal("number_1", player.sprite("fastest_record_0"));
        Assert.Equal("number_2", player.sprite("fastest_record_2"));
    }

    [Fact]
    public void a_video_ad_shows_on_a_change_to_menu_once_90_s_have_passed()
    {
        player p = new player().run("wait 1.1");
        PlayerPrefs.SetFloat("ad_wait", 95);
        p.run("tap button_41", "wait 0.6");
        // Index 2 skips the First and Title lines; the ad comes before the Menu line.
        Assert.Equal(new[] { "ad: video", "print: finshed", "scene: Menu" }, p.lines.GetRange(2, 3));
        Assert.True(PlayerPrefs.GetFloat("ad_wait") < 0.5F);
    }

    [Fact]
    public void retry_shows_the_due_ad_but_practice_from_the_menu_does_not()
    {
        player p = finish_test(30);
        PlayerPrefs.SetFloat("ad_wait", 95);
        p.run("tap button_21", "wait 0.6");
        Assert.Equal("ad: video", p.lines[^3]);
        Assert.Equal("scene: Train", p.lines[^1]);

        p.run("tap exit_button", "wait 0.6", "wait 0.6");
        PlayerPrefs.SetFloat("ad_wait", 95);
        p.run("tap bar_3(Clone)", "tap button_101", "wait 0.6");
        Assert.Equal("scene: Train", p.lines[^1]);
        Assert.DoesNotContain("ad: video", p.lines.GetRange(p.lines.Count - 3, 3));
    }

    [Fact]
    public void no_ad_under_90_s_or_when_ad_free_and_the_ad_timer_stops_then()
    {
        player p = new player().run("wait 1.1");
        PlayerPrefs.SetFloat("ad_wait", 89);
        p.run("tap button_41", "wait 0.6");
        Assert.DoesNotContain("ad: video", p.lines);

        PlayerPrefs.SetInt("ad_free_version", 1);
        PlayerPrefs.SetFloat("ad_wait", 95);
        float played = PlayerPrefs.GetFloat("total_time");
        // The waits add 1 + 0.6 + 0.6 = 2.2 s of play, so total_time grows by more than 2 while
        // the ad-free ad_wait stays at 95.
        p.run("wait 1", "key escape", "wait 0.6", "tap button_41", "wait 0.6");
        Assert.DoesNotContain("ad: video", p.lines);
        Assert.Equal(95, PlayerPrefs.GetFloat("ad_wait"));
        Assert.True(PlayerPrefs.GetFloat("total_time") > played + 2);

        PlayerPrefs.SetInt("ad_free_version", 0);
        PlayerPrefs.SetFloat("ad_wait", 599.99F);
        p.run("wait 1");
        // 599.99 plus 1 s would be 600.99; the timer stops at 600.
        Assert.InRange(PlayerPrefs.GetFloat("ad_wait"), 600, 600.01F);
    }

    [Fact]
    public void the_rating_window_comes_instead_of_the_ad_after_600_s_played()
    {
        player p = new player().run("wait 1.1");
        PlayerPrefs.SetFloat("ad_wait", 95);
        PlayerPrefs.SetFloat("total_time", 600);
        p.run("tap button_41", "wait 1");
        Assert.DoesNotContain("ad: video", p.lines);
        Assert.True(player.active("page_5"));
    }

    [Fact]
    public void a_whole_round_trip_by_taps_and_the_back_key()
    {
        player p = new player().to_menu().run("tap bar_22(Clone)", "tap button_102", "wait 1.1", "wait 3");
        // Per train_tests, quick right answers take 0.2 s off the limit, and at 3 s only 0.1 s;
        // the loop stops once the limit is within 2.05 s, and the round then ends on time.
        while (train_tests.trainer.test_time > 2.05F)
        {
            train_tests.answer(p).run("wait 1.05");
        }
        p.run("wait 3");
        int record = PlayerPrefs.GetInt("record_now");
        // A round ending on time stores its limit in tenths, so a limit near 2 s lands in the
        // bronze band.
        Assert.InRange(record, 16, 20);
        Assert.Equal("scene: Result", p.lines[^1]);
        p.run("wait 2");
        Assert.Equal("medal_bronze_5", player.sprite("medal"));

        p.run("tap button_22", "wait 1.1");
        // Bar 22's children show the record's last digit and a medal.
        Assert.Equal(38, engine.roots().FindAll(o => o.name.StartsWith("bar_")).Count);
        Transform bar = GameObject.Find("bar_22(Clone)").transform;
        Assert.Equal("time_number_" + record % 10, bar.GetChild(9).GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("rank_medal_0", bar.GetChild(8).GetComponent<SpriteRenderer>().sprite.name);
        p.run("key escape", "wait 0.6", "wait 0.2");
        Assert.Equal("scene: Title", p.lines[^1]);
        Assert.Equal("medal_img_0", player.named("medal(Clone)")[0].GetComponent<SpriteRenderer>().sprite.name);
    }
}
