/*
 * Makes an object one choice for an integer pref. A tap while the menu is enabled writes change
 * into player_prefs, and the first child's highlight fades in or out depending on whether the pref
 * equals change. Some prefs set a related pref, or are refused, before the write.
 */
using UnityEngine;

public class option_selection : MonoBehaviour
{
    public string player_prefs;
    public int change;
    float light_alpha;
    public Sprite selected_img;
    public GameObject screen_detection;
    public GameObject menu_control;
    // Start is called before the first frame update
    void Start()
    {
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selected_img;

    }

    // Update is called once per frame
    void Update()
    {
        // Steps of 0.05 per frame take about 20 frames from hidden to full, and the same back.
        if (light_alpha < 1 && PlayerPrefs.GetInt(player_prefs) == change)
        {
            light_alpha += 0.05f;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, light_alpha);
        }
        else if (light_alpha > 0 && PlayerPrefs.GetInt(player_prefs) != change)
        {
            light_alpha -= 0.05f;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, light_alpha);
        }
    }

    void OnMouseOver()
    {
        // Acts only while menu_control is enabled and screen_detecter reports DownUp.
        if (menu_control.GetComponent<menu_control>().enable && screen_detection.GetComponent<screen_detecter>().MouseState == screen_detecter.State.DownUp)
        {
            // Picking name_hint_mode 3 sets background_hint_mode to 3; any other name_hint_mode
            // choice sets it to 0.
            if (player_prefs == "name_hint_mode" && change != 3)
            {
                PlayerPrefs.SetInt("background_hint_mode", 0);
            }
            else if (player_prefs == "name_hint_mode" && change == 3)
            {
                PlayerPrefs.SetInt("background_hint_mode", 3);
            }
            if (player_prefs == "full_scale_visible")
            {
                // Turning on full_scale_visible needs major_scale_clear or ad_free_version at 1;
                // otherwise info page 2 opens and the pref is not written. When allowed, the Menu
                // scene is requested, since menu_control's Start adds stage_info_2 only as the
                // scene loads.
                if (PlayerPrefs.GetInt("major_scale_clear") != 1 && PlayerPrefs.GetInt("ad_free_version") != 1)
                {
                    menu_control.GetComponent<menu_control>().info_window_display(2, true);
                    return;
                }
                else
                {
                    PlayerPrefs.SetString("change_scene", "Menu");
                }
            }


            PlayerPrefs.SetInt(player_prefs, change);
        }
    }
}
