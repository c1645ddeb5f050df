/*
 * Checks the Title scene: the defaults it writes on first start, the timed exit into the Menu, the
 * reset and quit keys, and the medals it drops for stored records, which follow the tilt only
 * after wall_u appears.
 */
using UnityEngine;
using Xunit;

public class title_tests
{
    [Fact]
    public void start_goes_to_title_and_button_41_asks_for_menu_through_the_exit_clip()
    {
        player p = new player();
        // Constructing the player loads only the First scene; Title follows 1.1 s later.
        Assert.Equal(new[] { "scene: First" }, p.lines);
        p.run("wait 1.1");
        Assert.Equal("scene: Title", p.lines[1]);
        Assert.Single(player.named("ad_control"));
        Assert.Equal(1, PlayerPrefs.GetInt("change_key"));
        Assert.Equal(80, PlayerPrefs.GetInt("sound_volume"));
        Assert.Equal("100010010000", PlayerPrefs.GetString("custom_key"));

        // button_41 hides the title at once, but the Menu scene loads only after a further 0.3 s.
        p.run("wait 1", "tap button_41", "wait 0.3");
        Assert.False(player.active("title_0"));
        Assert.DoesNotContain("scene: Menu", p.lines);
        p.run("wait 0.3");
        Assert.Equal("scene: Menu", p.lines[2]);
    }

    [Fact]
    public void key_z_restores_the_defaults_and_forgets_the_rest()
    {
        player p = new player().run("wait 1.1");
        PlayerPrefs.SetInt("sound_volume", 10);
        PlayerPrefs.SetInt("1_11_record", 12);
        p.run("key z");
        Assert.Equal(80, PlayerPrefs.GetInt("sound_volume"));
        Assert.Equal(0, PlayerPrefs.GetInt("1_11_record"));
    }

    [Fact]
    public void back_key_on_title_quits()
    {
        player p = new player().run("wait 1.1", "key escape");
        Assert.Contains("quit", p.lines);
        Assert.True(p.game.quit);
    }

    [Fact]
    public void one_medal_lies_for_each_record_of_20_or_less()
    {
        player p = new player();
        // These records are set while still on First, so Title lays its medals out from them; 25
        // is over 20 and gets none.
        PlayerPrefs.SetInt("1_11_record", 12);
        PlayerPrefs.SetInt("11_21_record", 4);
        PlayerPrefs.SetInt("7_55_record", 25);
        p.run("wait 1.2");
        var medals = player.named("medal(Clone)");
        Assert.Equal(2, medals.Count);
        Assert.Equal("medal_img_1", medals[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("medal_img_back_3", medals[1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void medals_follow_the_tilt_only_once_wall_u_is_up()
    {
        player p = new player();
        PlayerPrefs.SetInt("1_11_record", 12);
        p.run("tilt 0.5 0", "wait 1.5");
        // After 1.5 s wall_u is not up, and gravity keeps its downward default despite the tilt.
        Assert.False(player.active("wall_u"));
        Assert.Equal(new Vector2(0, -10), Physics2D.gravity);
        p.run("wait 1.5");
        Assert.True(player.active("wall_u"));
        Assert.Equal(new Vector2(10, 0), Physics2D.gravity);
    }
}
