/*
 * Runs the result screen for one play. At start it turns record_now into a medal level, adds to
 * gold_medal_cnt and styles the medal name and glow. It then compares record_now with the best
 * saved for the current change_key and level_name, saves the new value when it is lower, and draws
 * both values from digit sprites. Animation events then call medal_img to step through the medal
 * frames and anima_skip to jump ahead when no medal was earned. A level_name 1 result of 20 or
 * less also unlocks the full scale list.
 */
using UnityEngine;

public class result_anima : MonoBehaviour
{
    public Sprite[] medal_gold = new Sprite[6];
    public Sprite[] medal_sliver = new Sprite[6];
    public Sprite[] medal_bronze = new Sprite[6];
    public Sprite[] medal_white = new Sprite[6];

    public Sprite[] number = new Sprite[12];
    public Sprite[] number_red = new Sprite[12];

    public Sprite[] medal_name_img = new Sprite[5];

    public GameObject medal;
    public GameObject[] reaction_time = new GameObject[4];
    public GameObject[] fastest_record = new GameObject[4];
    public GameObject medal_name;
    public GameObject new_text;

    public GameObject medal_light;
    public Sprite rainbow_light;
    public Sprite white_light;

    /// <summary>
    /// 0 means no medal; the bands run 4, 1, 2, 3 from fastest to slowest. The value picks both the
    /// glow in Start and the frame set in medal_img.
    /// </summary>
    int medal_level;
    // Start is called before the first frame update
    void Start()
    {
        medal_level_set();

        if (medal_level == 1)
        {
            medal_name.GetComponent<SpriteRenderer>().sprite = medal_name_img[0];
            // Level 1 keeps the glow sprite set in the scene and changes only its tint.
            medal_light.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 200f / 255);
        }
        else if (medal_level == 2)
        {
            medal_name.GetComponent<SpriteRenderer>().sprite = medal_name_img[1];
            medal_light.GetComponent<SpriteRenderer>().sprite = white_light;
            medal_light.GetComponent<SpriteRenderer>().color = new Color(179f / 255, 207f / 255, 201f / 255, 91f / 255);
        }
        else if (medal_level == 3)
        {
            medal_name.GetComponent<SpriteRenderer>().sprite = medal_name_img[2];
            medal_light.GetComponent<SpriteRenderer>().sprite = white_light;
            medal_light.GetComponent<SpriteRenderer>().color = new Color(238f / 255, 202f / 255, 152f / 255, 137f / 255);
        }
        else if (medal_level == 4)
        {
            medal_name.GetComponent<SpriteRenderer>().sprite = medal_name_img[3];
            medal_light.GetComponent<SpriteRenderer>().sprite = rainbow_light;
            medal_light.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 160f / 255);
        }
        else
        {
            medal_name.GetComponent<SpriteRenderer>().sprite = medal_name_img[4];
            // Level 0 removes the glow sprite altogether.
            medal_light.GetComponent<SpriteRenderer>().sprite = null;
        }


        // The key joins change_key, level_name and _record, so change_key 3 with level_name 42
        // reads "3_42_record". A missing key reads 0.
        int pre_record = PlayerPrefs.GetInt(PlayerPrefs.GetInt("change_key") + "_" + PlayerPrefs.GetInt("level_name") + "_record");
        int current_record = PlayerPrefs.GetInt("record_now");

        // Lower is better, and a stored 0 always counts as beaten, so the first result is saved; a
        // tie is not a new record.
        bool new_record = (current_record < pre_record || pre_record == 0);

        if (new_record)
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetInt("change_key") + "_" + PlayerPrefs.GetInt("level_name") + "_record", current_record);
            new_text.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level_name") == 1 && current_record <= 20)
        {
            PlayerPrefs.SetInt("major_scale_clear", 1);
            PlayerPrefs.SetInt("full_scale_visible", 1);
        }

        // Shown as two digits, tens from / 10 and units from % 10, so 27 shows number[2] and
        // number[7]; reaction_time[1] is not touched.
        reaction_time[0].GetComponent<SpriteRenderer>().sprite = number[current_record / 10];
        reaction_time[2].GetComponent<SpriteRenderer>().sprite = number[current_record % 10];

        // A new best is drawn from current_record in red digits; otherwise the old best appears in
        // normal digits. Indexes 10 and 11 fill the two extra slots in the matching colour.
        fastest_record[0].GetComponent<SpriteRenderer>().sprite = (new_record) ?  number_red[current_record / 10] : number[pre_record / 10];
        fastest_record[1].GetComponent<SpriteRenderer>().sprite = (new_record) ?  number_red[10] : number[10];
        fastest_record[2].GetComponent<SpriteRenderer>().sprite = (new_record) ?  number_red[current_record % 10] : number[pre_record % 10];
        fastest_record[3].GetComponent<SpriteRenderer>().sprite = (new_record) ?  number_red[11] : number[11];
    }

    // Update is called once per frame
    void Update()
    {

    }
    void medal_level_set()
    {
        // Bands: 0 to 5 gives level 4 and adds two to gold_medal_cnt, 6 to 10 gives level 1 and
        // adds one, 11 to 15 gives level 2, 16 to 20 gives level 3, and above 20 gives level 0. A
        // record of 8 gives level 1.
        if (PlayerPrefs.GetInt("record_now") <= 5)
        {
            medal_level = 4;
            PlayerPrefs.SetInt("gold_medal_cnt", PlayerPrefs.GetInt("gold_medal_cnt") + 2);
        }
        else if (PlayerPrefs.GetInt("record_now") <= 10)
        {
            medal_level = 1;
            PlayerPrefs.SetInt("gold_medal_cnt", PlayerPrefs.GetInt("gold_medal_cnt") + 1);
        }
        else if (PlayerPrefs.GetInt("record_now") <= 15)
        {
            medal_level = 2;
        }
        else if (PlayerPrefs.GetInt("record_now") <= 20)
        {
            medal_level = 3;
        }
        else
        {
            medal_level = 0;
        }
    }

    /// <summary>
    /// Animation event of the result clip, with input indexing a 6-frame medal sequence. Level 0
    /// leaves the medal sprite unchanged.
    /// </summary>
    public void medal_img(int input)
    {
        if (medal_level == 1)
        {
            medal.GetComponent<SpriteRenderer>().sprite = medal_gold[input];
        }
        else if (medal_level == 2)
        {
            medal.GetComponent<SpriteRenderer>().sprite = medal_sliver[input];
        }
        else if (medal_level == 3)
        {
            medal.GetComponent<SpriteRenderer>().sprite = medal_bronze[input];
        }
        else if (medal_level == 4)
        {
            medal.GetComponent<SpriteRenderer>().sprite = medal_white[input];
        }

    }
    void anima_skip()
    {
        if (medal_level == 0)
        {
            // With no medal, the result_display clip jumps to 73% of its length on layer 0.
            GetComponent<Animator>().Play("result_display", 0, 0.73f);
        }
    }
}
