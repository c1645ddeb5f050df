/*
 * Builds one level bar on the title screen and moves it with the pointer. Start shows the level
 * digits, then info_initialize rotates the key order to the stored key, draws the twelve key
 * images, the saved record and the medal, and applies the special-level looks. Update rebuilds
 * that info whenever the stored key changes. The first bar follows drags and fling momentum, and
 * is clamped so the list stays between two marker objects. Every other bar copies the first bar's
 * y plus its own offset. A press released without a drag opens an info window and stores this
 * bar's settings.
 */
using UnityEngine;

//Generate level bar of title.

public class stage_bar : MonoBehaviour
{
    public GameObject level_10; //Level 10's digit.
    public GameObject level_01; //Level 01's digit.

    public Sprite[] level_number = new Sprite[10];    //Level number.
    public Sprite[] level_number_2 = new Sprite[11];
    
    public GameObject[] scale_info_img = new GameObject[12];    //Keyboard image.
    public Sprite[] scale_info_dark = new Sprite[9];    //Keyboard dark image.
    public Sprite[] scale_info_light = new Sprite[9];   //Keyboard light image.
    public Sprite[] scale_info_dark_2 = new Sprite[8];    //Keyboard dark image.
    public Sprite[] scale_info_light_2 = new Sprite[8];   //Keyboard light image.
    
    public GameObject rank_img; //Rank medal.
    public Sprite[] rank_medal = new Sprite[4]; //Rank medal type.
    
    public GameObject record_10;    //Record's digit.
    public GameObject record_01;
    public Sprite[] time_number = new Sprite[10];   //Record number.

    public GameObject second_record;    //Whether display record or not.
    public GameObject second_none;

    public GameObject level_name;
    public GameObject level_;
    
    public Sprite[] special_stage = new Sprite[4];  //Special stage's medal.

    public int level;   //Bar's level.
    public int bar_order;   //Bar's order.
    public int special_rule;    //Special rule stage's rule type.

    private int[] scale_order = new int[] { 1, 11, 2, 12, 3, 4, 14, 5, 15, 6, 16, 7 };   //Level bar's scale type.
    /// <summary>
    /// Parallel to scale_order by position. In the layout for levels below 70, only the seven true
    /// slots get a key sprite. In the layout for level 70 and up, the five false slots are refilled
    /// from child objects.
    /// </summary>
    private bool[] whole_tone = new bool[] { true, false, true, false, true, true, false, true, false, true, false, true };   //Whether scale is whole tone or not.
    public string scale_info;   //Level bar's scale type in string.
    public float bar_distance;  //Distance between bar with another one.
    
    private bool sharp_flat;    //Most part of scale name is sharp. If true, scale name is flat.
    private float position_y;   //y position when mouse dragging.
    private float slide_speed;  //Slide speed when mouse dragging end.
    private float scale_info_initial_y;     //y position of scale_info_img.
    private int key_raw;    //Key transition amount.
    
    private screen_detecter SD; //Mouse state.
    private menu_control MC;    //Menu manager.
    
    // Start is called before the first frame update

    void Start()
    {
        MC = GameObject.Find("control_code").GetComponent<menu_control>();
        SD = GameObject.Find("screen_detecter").GetComponent<screen_detecter>();

        position_y = this.transform.position.y;

        // Levels below 70 use the first digit set, e.g. level 42 shows 4 and 2. Level 70 and up
        // uses the second set and also gives level_ the extra sprite at index 10.
        if (level < 70)
        {
            level_10.GetComponent<SpriteRenderer>().sprite = level_number[level / 10];
            level_01.GetComponent<SpriteRenderer>().sprite = level_number[level % 10];
        }
        else
        {
            level_10.GetComponent<SpriteRenderer>().sprite = level_number_2[level / 10];
            level_01.GetComponent<SpriteRenderer>().sprite = level_number_2[level % 10];
            level_.GetComponent<SpriteRenderer>().sprite = level_number_2[10];
        }

        key_raw = PlayerPrefs.GetInt("change_key");

        info_initialize();
    }

    private void info_initialize()
    {
        chang_scale_order(PlayerPrefs.GetInt("change_key"));    //Transposition to main scale.

        // After rotation, the first entry is the selected key. Values above 10, as well as 1 and
        // 4, clear sharp_flat; any other value sets it.
        if (scale_order[0] > 10 || scale_order[0] == 1 || scale_order[0] == 4)
        {
            sharp_flat = false;
        }
        else
        {
            sharp_flat = true;
        }

        if (level < 70)
        {
            for (int i = 0; i < scale_info_img.Length; i++)
            {
                if (whole_tone[i])
                {
                    // A '1' at position i of scale_info picks the light sprite, and anything else
                    // picks the dark one. A value below 10 uses index value-1. A value above 10
                    // uses value-11 when sharp_flat is set and value-10 otherwise, so 14 gives 3
                    // or 4.
                    scale_info_img[i].GetComponent<SpriteRenderer>().sprite = scale_info.Substring(i, 1) == "1" ? scale_info_light[scale_order[i] < 10 ? scale_order[i] - 1 : scale_order[i] - (sharp_flat ? 11 : 10)] : scale_info_dark[scale_order[i] < 10 ? scale_order[i] - 1 : scale_order[i] - (sharp_flat ? 11 : 10)];
                    if (scale_order[i] > 10)
                    {
                        // Entries above 10 also get a sign sprite on the first child: index 7 when
                        // sharp_flat is set, otherwise 8. Other entries clear that sprite.
                        scale_info_img[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = scale_info.Substring(i, 1) == "1" ? scale_info_light[sharp_flat ? 7 : 8] : scale_info_dark[sharp_flat ? 7 : 8];
                    }
                    else
                    {
                        scale_info_img[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
                    }
                    if (scale_order[0] == 14 && scale_order[i] == 7)
                    {
                        scale_info_img[i].GetComponent<SpriteRenderer>().sprite = scale_info.Substring(i, 1) == "1" ? scale_info_light[0] : scale_info_dark[0];
                    }
                }

                if (level == 1 && scale_info_img[i] != null)
                {
                    scale_info_img[i].SetActive(false);
                }
            }
        }

        else
        {
            float info_x = scale_info_img[0].transform.position.x;
            float info_y = scale_info_img[0].transform.position.y;

            // Undoes the offset left by the previous pass, so info_y becomes the base y. The next
            // line places image 0 there, because info_y minus the just-stored value cancels to
            // zero. The stored offset is zero before the first pass.
            info_y -= scale_info_initial_y;
            scale_info_initial_y = info_y;
            scale_info_img[0].transform.position = new Vector3(info_x, info_y + info_y - scale_info_initial_y, scale_info_img[0].transform.position.z);
            // The five slots that are false in whole_tone are refilled with the first child of the
            // slot before them, so all twelve images are laid out below.
            scale_info_img[1] = scale_info_img[0].transform.GetChild(0).gameObject;
            scale_info_img[3] = scale_info_img[2].transform.GetChild(0).gameObject;
            scale_info_img[6] = scale_info_img[5].transform.GetChild(0).gameObject;
            scale_info_img[8] = scale_info_img[7].transform.GetChild(0).gameObject;
            scale_info_img[10] = scale_info_img[9].transform.GetChild(0).gameObject;
            for (int i = 0; i < scale_info_img.Length; i++)
            {
                // Whole-tone slots use value mod 10 minus 1, or minus 0 for values above 10 when
                // sharp_flat is clear. Other slots use sprite 7. Example: 12 gives 1 with
                // sharp_flat set and 2 without.
                scale_info_img[i].GetComponent<SpriteRenderer>().sprite = scale_info.Substring(i, 1) == "1" ? scale_info_light_2[whole_tone[i] ? scale_order[i] % 10 - (!sharp_flat && scale_order[i] > 10 ? 0 : 1) : 7] : scale_info_dark_2[whole_tone[i] ? scale_order[i] % 10 - (!sharp_flat && scale_order[i] > 10 ? 0 : 1) : 7];
                if (scale_order[0] == 14 && scale_order[i] == 7)
                {
                    scale_info_img[i].GetComponent<SpriteRenderer>().sprite = scale_info.Substring(i, 1) == "1" ? scale_info_light_2[0] : scale_info_dark_2[0];
                }
                // Values above 10 sit 0.03 above the base y and all others 0.03 below. x steps
                // 0.03 per entry, and twice that after an entry of 3 or 7.
                scale_info_img[i].transform.position = new Vector3(info_x, scale_order[i] > 10 ? info_y + 0.03f : info_y - 0.03f, scale_info_img[i].transform.position.z);
                info_x += 0.03f * (scale_order[i] == 3 || scale_order[i] == 7 ? 2 : 1);
            }
            // Keeps the offset just given to image 0 (+0.03 or -0.03), so the next pass can undo
            // it first.
            scale_info_initial_y = scale_info_img[0].transform.position.y - scale_info_initial_y;
        }

        // Records are stored per key and level; e.g. key 2 and level 15 read "2_15_record". Zero
        // means there is no record.
        int record = PlayerPrefs.GetInt(PlayerPrefs.GetInt("change_key") + "_" + level + "_record");    //Get level record.
        if (record != 0)
        {
            second_none.SetActive(false);
            second_record.SetActive(true);

            record_10.GetComponent<SpriteRenderer>().sprite = time_number[record / 10];
            record_01.GetComponent<SpriteRenderer>().sprite = time_number[record % 10];

            // Lower records earn higher medal indices. Up to 5 gives 3, up to 10 gives 2, up to 15
            // gives 1 and up to 20 gives 0. Above 20 the sprite is left as it was, so a record of
            // 7 shows digits 0 and 7 with medal 2.
            if (record <= 5)
            {
                rank_img.GetComponent<SpriteRenderer>().sprite = rank_medal[3];
            }
            else if (record <= 10)
            {
                rank_img.GetComponent<SpriteRenderer>().sprite = rank_medal[2];
            }
            else if (record <= 15)
            {
                rank_img.GetComponent<SpriteRenderer>().sprite = rank_medal[1];
            }
            else if (record <= 20)
            {
                rank_img.GetComponent<SpriteRenderer>().sprite = rank_medal[0];
            }
        }
        else
        {
            second_none.SetActive(true);
            second_record.SetActive(false);

            if (level >= 10)
            {
                rank_img.GetComponent<SpriteRenderer>().sprite = null;
            }
        }

        // Levels below 10 hide every non-null key image and the name, and set the bar sprite by
        // level. Levels 1, 2 and 0 use special_stage 1, 2 and 3, and level 0 also hides the
        // no-record mark.
        if (level < 10)    //Special level.
        {
            for (int i = 0; i < scale_info_img.Length; i++)
            {
                if (scale_info_img[i] != null)
                {
                    scale_info_img[i].SetActive(false);
                }
            }
            
            level_name.SetActive(false);

            if (level == 1)
            {
                this.GetComponent<SpriteRenderer>().sprite = special_stage[1];
            }
            else if (level == 2)
            {
                this.GetComponent<SpriteRenderer>().sprite = special_stage[2];
            }
            else if (level == 0)
            {
                this.GetComponent<SpriteRenderer>().sprite = special_stage[3];
                second_none.SetActive(false);
            }
        }
        else if (level >= 70)
        {
            this.GetComponent<SpriteRenderer>().sprite = special_stage[0];
        }
    }

    // Update is called once per frame
    void Update()
    {
        screen_slide();     //Process about screen slide.

        if (key_raw != PlayerPrefs.GetInt("change_key"))
        {
            key_raw = PlayerPrefs.GetInt("change_key");
            info_initialize();
        }
    }

    /// <summary>
    /// Each pass swaps neighbours from left to right, which moves the first entry to the end; e.g.
    /// {1, 11, 2, ...} becomes {11, 2, ..., 7, 1}. Passes repeat until the input comes first. An
    /// input that is none of the twelve values stops after 1001 passes with a log message.
    /// </summary>
    private void chang_scale_order(int input)
    {
        int loop_cnt = 0;
        while (scale_order[0] != input)    //Rotate scale order until input key comes first.
        {
            for (int i = 0; i < scale_order.Length - 1; i++)
            {
                int temp = scale_order[i];
                scale_order[i] = scale_order[i + 1];
                scale_order[i + 1] = temp;
            }
            loop_cnt++;
            if (loop_cnt > 1000)
            {
                print(this.gameObject + " while bug");
                return;
            }
        }
    }

    /// <summary>
    /// Acts only in the frame where a press ends without a drag (DownUp) and only while the menu is
    /// enabled. Level 0 opens window 3 or 4 depending on ad_free_version, and any other level opens
    /// window 1. The bar's key string, level and rule are then written to PlayerPrefs.
    /// </summary>
    private void OnMouseOver()
    {
        if (MC != null && MC.enable && SD.MouseState == screen_detecter.State.DownUp)
        {
            if (level != 0)
            {
                MC.info_window_display(1, false);
            }
            else if (PlayerPrefs.GetInt("ad_free_version") == 0)
            {
                MC.info_window_display(3, true);
            }
            else
            {
                MC.info_window_display(4, true);
            }

            PlayerPrefs.SetString("level_key", scale_info);
            PlayerPrefs.SetInt("level_name", level);
            PlayerPrefs.SetInt("level_rule", special_rule);
        }
    }

    private void screen_slide()
    {
        // Only the first bar responds to input; every other bar follows bar_0 at its own
        // bar_distance, so the list scrolls as one.
        if (bar_order == 0)    //Bar's position is stage_bar_pos_1 or not.
        {
            if (MC.enable && MC.page_select == 0)
            {
                if (SD.MouseState == screen_detecter.State.Drag)
                {
                    // position_y is refreshed on every frame without a drag, so the offset counts
                    // from where the bar was when the drag began. For example, a bar at 2.0 with
                    // the pointer moved from 1.0 to 1.5 goes to 2.5.
                    this.transform.position = new Vector3(transform.position.x, position_y + SD.Mouse_y - SD.Mouse_y_first, this.transform.position.z);
                }
                else
                {
                    position_y = this.transform.position.y;
                }

                if (SD.MouseState == screen_detecter.State.DragUp && SD.Mouse_y_last[0] != SD.Mouse_y)
                {
                    // On release, the last frame's y movement becomes the fling speed.
                    slide_speed = SD.max_distance_y;
                }
            }

            this.transform.position += new Vector3(0, slide_speed, 0);
            if (Mathf.Abs(slide_speed) < 0.001f)
            {
                slide_speed = 0;
            }
            else
            {
                // Speed decays by 5% per frame and snaps to zero below 0.001, so a fling of 0.1
                // takes about 90 frames to stop.
                slide_speed *= 0.95f;
            }


            // Clamps bar_0 so it stays at or above stage_bar_pos_1. It also keeps the last spawned
            // bar, found by name from stage_cnt, at or below stage_bar_pos_3, since that bar sits
            // bar_distance above bar_0.
            if (this.transform.position.y < MC.stage_bar_pos_1.transform.position.y)
            {
                this.transform.position = new Vector3(transform.position.x, MC.stage_bar_pos_1.transform.position.y, this.transform.position.z);
            }
            stage_bar last_bar = GameObject.Find("bar_" + (MC.stage_cnt - 1) + "(Clone)").GetComponent<stage_bar>();
            if (this.transform.position.y > (MC.stage_bar_pos_3.transform.position.y - last_bar.bar_distance))
            {
                this.transform.position = new Vector3(transform.position.x, MC.stage_bar_pos_3.transform.position.y - last_bar.bar_distance, this.transform.position.z);
            }
        }
        else    //Bar's position is stage_bar_pos_2 or stage_bar_pos_3 or another.
        {
            this.transform.position = new Vector3(transform.position.x, GameObject.Find("bar_0(Clone)").transform.position.y + bar_distance, this.transform.position.z);
        }
    }
}
