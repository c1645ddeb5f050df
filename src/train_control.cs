/*
 * Runs a note-recognition drill. At start it rotates a fixed list of twelve key codes so that the
 * chosen key comes first, gives each position a note name, and lays out one keyboard object per
 * position, with settings read from PlayerPrefs. Update then drives a small step machine: a timer
 * set by wait_time moves it to step 1 (play the scale or chord), step 2 (ask a random question) or
 * step 3 (store the result and leave). Answers arrive through answer_input, which in practice mode
 * adjusts the hint strength and in test mode spends lives against a shrinking time limit. Sounds
 * and the scene change are requested by writing keys into PlayerPrefs.
 */
using UnityEngine;
//*** アプリ開始時によばれる ***//
public class train_control : MonoBehaviour
{
    void Start()
    {
        //変数の初期化//
        scale_order = new int[] { 1, 11, 2, 12, 3, 4, 14, 5, 15, 6, 16, 7 };
        // The rotation must run before the display and question setup, because both read positions
        // of the rotated order and the note names it fills in.
        chang_scale_order(PlayerPrefs.GetInt("change_key"));
        scale_order_display();
        if (PlayerPrefs.GetInt("scale_or_chord") == 1)
        {
            scale_button.GetComponent<SpriteRenderer>().sprite = chord_button;
        }
        question_able_order();
        // Starts the intro. After half a second, step 1 plays the scale and schedules step 2 three
        // seconds later, which asks the first question.
        wait_time(0.5f, 1);
        test_mode = PlayerPrefs.GetInt("practice_or_test") == 1 ? true : false;
        // Set before test_mode_intial, which overrides it with 0 so that test questions show no
        // hint.
        hint_alpha = 100;
        if (test_mode)
        {
            test_mode_intial();
        }
        octave = 0;
        be_next_button = false;
    }

    void Update()
    {
        if (!enable)
        {
            return;
        }

        if (step == 0)
        {
            if (train_start)
            {
                // The time limit and the reaction time only run while no timer is pending (wait is
                // -1), so the pause after a right answer is not counted. When the limit runs out,
                // the drill ends through step 3.
                if (test_mode && wait == -1)
                {
                    if (test_time_now > 0)
                    {
                        test_time_now -= Time.deltaTime;
                    }
                    if (test_time_now <= 0)
                    {
                        step = 3;
                    }
                }
                if (wait == -1)
                {
                    react_time += Time.deltaTime;
                }
                // The test button appears after ten right practice answers in a row with the hint
                // fully faded, as counted by test_suggest.
                if (PlayerPrefs.GetInt("test_reminder") == 1 && test_suggest >= 10 && PlayerPrefs.GetInt("level_name") != 0)
                {
                    test_button.SetActive(true);
                }
            }
        }

        else if (step == 1)
        {
            play_scale_se();
            wait_time(3, 2);
            step = 0;
        }

        else if (step == 2)
        {
            train_start = true;
            if (test_mode)
            {
                // Each test question shortens the limit. It drops by 0.2 s if the last answer took
                // at most 2 s and the limit is still above 3 s, and by 0.1 s otherwise. From the
                // start value of 5.2, with react_time still 0, the first question gets 5.0.
                test_time -= react_time <= 2 && test_time > 3 ? 0.2f : 0.1f;
                test_time_now = test_time;
            }
            question_output();
            step = 0;
        }

        else if (step == 3)//終了し結果画面へ
        {
            // Stores the final limit in tenths of a second, so 4.5 s becomes 45.
            PlayerPrefs.SetInt("record_now", (int)(test_time * 10));
            PlayerPrefs.SetString("change_scene", "Result");
            enable = false;
        }
        // Fires the pending timer once: the step it named takes effect, and wait goes back to -1,
        // the idle marker that the other checks rely on.
        if (Time.time >= wait && wait != -1)
        {
            step = step_next;
            wait = -1;
        }
    }

    //*** 五線譜状にキーボードを配置 ***//
    void scale_order_display()
    {
        // The row width is -2 times the x position of key_range_w, which is positive when
        // key_range_w lies left of x = 0.
        float key_range_display = key_range_w.transform.position.x * -2;
        float key_position = 0;
        // The width is split into 13 slots when the first and last keys sit on different rows (one
        // below 10, one above 10), and into 12 otherwise. With the default order, which starts at
        // 1 and ends at 7, it is 12.
        if (scale_order[0] < 10 && scale_order[11] > 10 || scale_order[0] > 10 && scale_order[11] < 10)
        {
            key_range_display /= 13;
        }
        else
        {
            key_range_display /= 12;
        }
        for (int i = 0; i < scale_order.Length; i++)
        {
            // The prefab's fields are set before each Instantiate, so every copy takes the values
            // for position i: its code, its position, whether level_key enables it, and its note
            // name.
            keyboard.GetComponent<keyboard>().key = scale_order[i];
            keyboard.GetComponent<keyboard>().order = i;
            keyboard.GetComponent<keyboard>().enable = PlayerPrefs.GetString("level_key").Substring(i, 1) == "1" ? true : false;
            keyboard.GetComponent<keyboard>().se_name = se_play[i];
            // Naturals (codes below 10) go on the row of key_range_w, and sharps go on the row of
            // key_range_h.
            Instantiate(keyboard, new Vector3(key_range_w.transform.position.x + key_position, scale_order[i] < 10 ? key_range_w.transform.position.y : key_range_h.transform.position.y, 5), Quaternion.identity);
            // After codes 3 and 7 the cursor moves two slots, leaving an empty slot, since the
            // list has no code 13 or 17.
            if (scale_order[i] == 3 || scale_order[i] == 7)
            {
                key_position += key_range_display * 2;
            }
            else
            {
                key_position += key_range_display;
            }
        }

    }

    /// <summary>
    /// Rotates scale_order left by one place per pass until input comes first, then fills se_play
    /// with a note name and octave digit for each position. Input is expected to be one of the
    /// twelve codes. For example, input 5 gives the order 5, 15, 6, 16, 7, 1, 11 and so on, with
    /// names g3, ga3, a3, ab3, b3, c4, cd4.
    /// </summary>
    void chang_scale_order(int input)
    {
        while (scale_order[0] != input)
        {
            for (int i = 0; i < scale_order.Length - 1; i++)
            {
                int key_name = scale_order[i];
                scale_order[i] = scale_order[i + 1];
                scale_order[i + 1] = key_name;
            }
        }

        string[] key = { "c", "cd", "d", "de", "e", "f", "fg", "g", "ga", "a", "ab", "b" };

        // Keys from f sharp to b (naturals 5-7, sharps 14-16) start in octave 3 and the rest in
        // octave 4, so the twelve keys start within one octave, from f sharp 3 to f 4.
        int temp_octave = scale_order[0] >= 5 && scale_order[0] <= 7 || scale_order[0] > 10 && scale_order[0] % 10 >= 4 && scale_order[0] % 10 <= 6 ? 3 : 4;

        for (int i = 0; i < se_play.Length; i++)
        {
            for (int b = 0; b < key.Length; b++)
            {
                // key_order is the unrotated order, so index b links a code to its name in key.
                int[] key_order = { 1, 11, 2, 12, 3, 4, 14, 5, 15, 6, 16, 7 };
                if (scale_order[i] == key_order[b])
                {
                    se_play[i] = key[b] + temp_octave;
                }
            }
            // The octave digit rises after b (code 7), so the names that follow continue upward
            // from c.
            if (scale_order[i] == 7)
            {
                temp_octave++;
            }
        }
    }

    void question_able_order()
    {
        for (int i = 0; i < question_able.Length; i++)
        {
            // Flag i follows character i of level_key, the same character that enables the
            // keyboard copy at position i. level_key needs at least twelve characters.
            question_able[i] = PlayerPrefs.GetString("level_key").Substring(i, 1) == "1" ? true : false;
        }
    }

    //*** ランダムに出題 ***//
    void question_output()
    {
        // Draws positions 0 to 11 until an enabled one comes up. The result indexes the rotated
        // order, se_play and question_able.
        do
        {
            current_quest = Random.Range(0, 12);
        } while (question_able[current_quest] == false);

        // level_rule sets the octave shift. Rule 1 gives 0 or 1, but only for position 0; 2 gives
        // +1; 3 gives 0 or 1; 4 gives -1; 5 gives -1 or 0; 6 gives -1, 0 or 1; 7 gives -1 or 1.
        // Every other case gives 0. Random.Range with ints excludes its upper bound.
        if (PlayerPrefs.GetInt("level_rule") == 1 && current_quest == 0)
        {
            octave = Random.Range(0, 2) == 0 ? 0 : 1;
        }
        else if (PlayerPrefs.GetInt("level_rule") == 2)
        {
            octave = 1;
        }
        else if (PlayerPrefs.GetInt("level_rule") == 3)
        {
            octave = Random.Range(0, 2);
        }
        else if (PlayerPrefs.GetInt("level_rule") == 4)
        {
            octave = -1;
        }
        else if (PlayerPrefs.GetInt("level_rule") == 5)
        {
            octave = Random.Range(-1, 1);
        }
        else if (PlayerPrefs.GetInt("level_rule") == 6)
        {
            octave = Random.Range(-1, 2);
        }
        else if (PlayerPrefs.GetInt("level_rule") == 7)
        {
            octave = Random.Range(0, 2);
            if (octave == 0)
            {
                octave = -1;
            }
        }
        else
        {
            octave = 0;
        }

        play_question_se();
        // Reset after playing, so the reaction time for the new question counts from this point.
        react_time = 0;
    }

    public void play_question_se()
    {
        note_hint.GetComponent<image_hint>().hint_display(current_quest, hint_alpha);
        note_hint.GetComponent<Animator>().SetTrigger("play");
        // Splits the name by its length (2 for naturals, 3 for sharps) into letters and octave
        // digit, adds octave, and requests the sound through SE_play. For example, "fg3" with
        // octave 1 becomes "tone_fg4".
        PlayerPrefs.SetString("SE_play", "tone_" + se_play[current_quest].Substring(0, se_play[current_quest].Length == 2 ? 1 : 2) + (int.Parse(se_play[current_quest].Substring(se_play[current_quest].Length == 2 ? 1 : 2, 1)) + octave));
    }

    public void play_scale_se()
    {
        if (PlayerPrefs.GetInt("scale_or_chord") == 0)
        {
            // The root letters come from position 0: two letters for a sharp root and one
            // otherwise, so "de4" gives "scale_de".
            scale_play.GetComponent<anima>().text = "scale_" + (scale_order[0] > 10 ? se_play[0].Substring(0, 2) : se_play[0].Substring(0, 1));
            scale_play.SetActive(true);
            scale_play.GetComponent<Animator>().Play("scale_play");
        }
        else if (PlayerPrefs.GetInt("scale_or_chord") == 1)
        {
            scale_play.GetComponent<anima>().text = "chord_" + (scale_order[0] > 10 ? se_play[0].Substring(0, 2) : se_play[0].Substring(0, 1));
            scale_play.SetActive(true);
            scale_play.GetComponent<Animator>().Play("chord_play");
        }
    }

    void wait_time(float input_1, int input_2)
    {
        // Schedules step input_2 to start input_1 seconds from now, applied by Update. Only one
        // timer exists, so a new call replaces any pending one.
        wait = Time.time + input_1;
        step_next = input_2;
    }

    public void answer_input(int input)
    {
        // A right key tapped again while the wait after a right answer runs is no new answer.
        if (!train_start || input == current_quest && wait != -1)
        {
            return;
        }
        if (!test_mode)
        {
            if (input == current_quest)
            {
                answer_correct();
                // The practice hint fades faster on quick answers. An answer within 1 s removes 12
                // minus its tenths of a second, so 0.5 s removes 7 and 1 s removes 2; slower
                // answers remove 2. The value can drop below 0, and once it is at or below 0, each
                // right answer adds to test_suggest.
                hint_alpha -= hint_alpha > 0 ? react_time <= 1 ? (int)(12 - react_time * 10) : 2 : 0;
                if (hint_alpha <= 0)
                {
                    test_suggest++;
                }
            }
            else
            {
                // A wrong answer adds 5 back while the value is below 100 and resets the streak.
                hint_alpha += hint_alpha < 100 ? 5 : 0;
                test_suggest = 0;
            }
        }
        else
        {
            // In test mode, a wrong key, or any key after the lives have run out, costs a life,
            // but only while no timer is pending and the drill is enabled.
            if (input == current_quest && life > 0 && step != 3)
            {
                answer_correct();
            }
            else
            {
                if (wait == -1 && enable)
                {
                    life--;
                    if (life >= 0)
                    {
                        // Child 3 is hidden, moved just in front of the heart at child[life] and
                        // shown again, while that heart is darkened. Starting from 3 lives, the
                        // misses darken children 2, 1 and 0 in turn.
                        life_heart.transform.GetChild(3).gameObject.SetActive(false);
                        life_heart.transform.GetChild(life).GetComponent<SpriteRenderer>().sprite = heart_dark;
                        life_heart.transform.GetChild(life).GetComponent<Animator>().SetTrigger("play");
                        life_heart.transform.GetChild(3).transform.position = life_heart.transform.GetChild(life).transform.position + new Vector3(0, 0, -1);
                        life_heart.transform.GetChild(3).gameObject.SetActive(true);
                    }
                    // The third miss brings life to 0 and ends the test through step 3.
                    if (life <= 0)
                    {
                        step = 3;
                    }
                }
            }
        }
    }

    void test_mode_intial()
    {
        // Start values of a test: a 5.2 s limit, no hint and three lives.
        test_time = 5.2f;
        test_time_now = test_time;
        hint_alpha = 0;
        life = 3;
        life_heart.SetActive(true);
    }

    public void next_button()
    {
        // Goes straight to step 2, so the next question is asked on the next Update, and reopens
        // the answering that play_mode 1 closed.
        step = 2;
        again_button.GetComponent<SpriteRenderer>().sprite = again_img;
        corrcet_icon.SetActive(false);
        train_start = true;
        be_next_button = false;
    }

    //*** 正解時の処理 ***//
    void answer_correct()
    {
        // play_mode chooses what follows a right answer. Mode 0 waits interval_time tenths of a
        // second (15 gives 1.5 s), mode 1 waits for next_button, and mode 2 moves on at the next
        // Update.
        if (PlayerPrefs.GetInt("play_mode") == 0)
        {
            wait_time(PlayerPrefs.GetInt("interval_time") / 10f, 2);
        }
        else if (PlayerPrefs.GetInt("play_mode") == 1)
        {
            train_start = false;
            be_next_button = true;
            again_button.GetComponent<SpriteRenderer>().sprite = next_img;
            corrcet_icon.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("play_mode") == 2)
        {
            wait_time(0, 2);
        }
        PlayerPrefs.SetInt("correct_total", PlayerPrefs.GetInt("correct_total") + 1);
        if (PlayerPrefs.GetInt("encouraging_words") == 1)
        {
            // A faster answer gets a higher sprite index: up to 1 s uses 3, up to 1.5 s uses 2, up
            // to 2 s uses 1, and slower answers use 0.
            if (react_time <= 1)
            {
                encourage.GetComponent<SpriteRenderer>().sprite = engoraging_words_img[3];
            }
            else if (react_time <= 1.5f)
            {
                encourage.GetComponent<SpriteRenderer>().sprite = engoraging_words_img[2];
            }
            else if (react_time <= 2)
            {
                encourage.GetComponent<SpriteRenderer>().sprite = engoraging_words_img[1];
            }
            else
            {
                encourage.GetComponent<SpriteRenderer>().sprite = engoraging_words_img[0];
            }
            encourage.GetComponent<Animator>().Play("encouraging_word");
        }
    }

    public int get_current_quest()
    {
        return current_quest;
    }
    public bool get_train_start()
    {
        return train_start;
    }
    public bool get_enable()
    {
        return enable;
    }
    public void set_enable(bool input)
    {
        enable = input;
    }
    public float get_wait()
    {
        return wait;
    }

    //*** ゲームオブジェクトのセット ***//
    public GameObject keyboard, key_range_w, key_range_h,
        note_hint, scale_button, life_heart, again_button,
        corrcet_icon, test_button, scale_play, encourage;
    public Sprite chord_button, heart_dark, next_img, again_img;
    /// <summary>
    /// Four sprites, picked by reaction time in answer_correct.
    /// </summary>
    public Sprite[] engoraging_words_img = new Sprite[4];

    //*** 変数 ***//
    bool[] question_able = new bool[12];
    /// <summary>
    /// The note name with octave digit for each position of the rotated order, such as "c4" or
    /// "cd4".
    /// </summary>
    string[] se_play = new string[12];
    /// <summary>
    /// Key codes are 1 to 7 for naturals and 11, 12, 14, 15 and 16 for sharps, each sharp being 10
    /// plus the code of the natural before it in the order.
    /// </summary>
    int[] scale_order;
    int current_quest;
    /// <summary>
    /// The state of the Update machine: 0 idle, 1 scale, 2 question, 3 finish.
    /// </summary>
    int step;
    int step_next;
    int life;
    /// <summary>
    /// Counts right practice answers in a row made while the hint is at or below 0.
    /// </summary>
    int test_suggest;
    public int hint_alpha;    //ヒントの濃さ
    public int octave;
    /// <summary>
    /// Holds -1 while no timer is pending.
    /// </summary>
    float wait;   //待機時間
    float react_time; //回答にかかった時間
    bool enable = true;   //false:トレーニングOFF
    bool train_start; //最初のランダムを防ぐ
    bool test_mode;
    /// <summary>
    /// test_time is the limit for each question, and test_time_now counts it down.
    /// </summary>
    public float test_time;
    public float test_time_now;
    public bool be_next_button;
}
