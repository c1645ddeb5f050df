/*
 * Builds the menu's stage bars at start and holds the page and enable state that other menu
 * scripts read. Each entry of stage_info, stage_info_2 and custom_info becomes a copy of the
 * stage_bar prefab, stepped upward from stage_bar_pos_1. stage_info_2 is added only when
 * full_scale_visible is 1. Opening the info window clears enable.
 */
using UnityEngine;

public class menu_control : MonoBehaviour
{
    public int page_select;
    public GameObject stage_bar;

    public GameObject info_window;

    public GameObject stage_bar_pos_1;
    public GameObject stage_bar_pos_2;
    public GameObject stage_bar_pos_3;

    public string[] stage_info;
    public string[] stage_info_2;
    public string[] custom_info;

    public GameObject ad_control;
    public GameObject iap_button;

    /// <summary>
    /// Cleared in Start and by info_window_display; option_selection, page_slide and
    /// mobile_escape_button check it before acting on input.
    /// </summary>
    public bool enable;

    /// <summary>
    /// Keeps counting across all three arrange calls, so bar_order and bar_distance run as one
    /// sequence over every bar.
    /// </summary>
    public int stage_cnt;

    // Start is called before the first frame update
    void Start()
    {
        enable = false;

        page_select = 0;
        stage_info = new string[] {
            "11_100000010000_0", "12_100010000000_0", "13_100010010000_0",
            "21_101000000000_0", "22_101010000000_0", "23_101010010000_0",
        "31_100001000000_0", "32_100001010000_0", "33_101001000000_0", "34_101011010000_0",

        "41_100000000001_1", "42_100000000100_1", "43_100000000101_1",
            "51_100010010001_1", "52_100010010101_1", "53_101001000100_1", "54_101001000101_1", "55_101011010101_1",

        "61_101011010101_2", "62_101011010101_3", "63_101011010101_4", "64_101011010101_5",
        "01_101011010101_6"
        };
        stage_bar_arrange(stage_info);

        if(PlayerPrefs.GetInt("full_scale_visible")==1)
        {
            stage_info_2 = new string[] {
            "71_111011000000_0", "72_101111000000_0",
            "73_111111000000_0",
            "74_111111000000_6",

            "81_100000010111_1", "82_100000011101_1", "83_100000011111_1",
            "84_100000011111_6",

            "91_100001110000_0",
            "92_101011110000_6", "93_111111110000_6",
            "94_100001110101_6", "95_100001111111_6",
        "02_111111111111_6"
            };
            stage_bar_arrange(stage_info_2);
        }

        custom_info = new string[] {"00_000000000000_0"};
        stage_bar_arrange(custom_info);

        // rating_info 1 opens info page 5 once; setting it to 2 stops it showing on later loads.
        if (PlayerPrefs.GetInt("rating_info") == 1)
        {
            info_window_display(5, true);
            PlayerPrefs.SetInt("rating_info", 2);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayerPrefs.GetInt("ad_free_version") == 1)
        {
            iap_button.SetActive(false);
        }
    }
    void stage_bar_arrange(string[] input)
    {
        // Placement restarts at stage_bar_pos_1 for each list, as pos_y plus interval times i,
        // while bar_distance uses the running stage_cnt.
        float pos_y = stage_bar_pos_1.transform.position.y;
        float interval = stage_bar_pos_2.transform.position.y - stage_bar_pos_1.transform.position.y;
        for (int i = 0; i < input.Length; i++)
        {

            // Fields are cut at fixed positions, so "42_100000000100_1" gives level 42, scale_info
            // "100000000100" and special_rule 1.
            stage_bar.GetComponent<stage_bar>().level = int.Parse(input[i].Substring(0, 2));
            stage_bar.GetComponent<stage_bar>().scale_info = input[i].Substring(3, 12);
            stage_bar.GetComponent<stage_bar>().special_rule = int.Parse(input[i].Substring(16, 1));
            stage_bar.GetComponent<stage_bar>().bar_order = stage_cnt;
            stage_bar.GetComponent<stage_bar>().bar_distance = interval * stage_cnt;
            // The prefab itself is edited before each Instantiate, so each copy takes the values
            // set just above it.
            stage_bar.name = "bar_" + stage_cnt;
            stage_cnt++;

            Instantiate(stage_bar, new Vector3(0, pos_y + interval * i, 5), Quaternion.identity);

        }
    }
    public void info_window_display(int input, bool input_2)
    {
        info_window.SetActive(true);
        info_window.GetComponent<info_window>().page = input;
        info_window.GetComponent<info_window>().ok_display = input_2;
        info_window.GetComponent<info_window>().initial();

        enable = false;
    }
}
