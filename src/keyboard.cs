/*
 * Each instance drives one on-screen piano key. At start it picks the hint colour, the name labels
 * and the backing sprite from its key and order values and several PlayerPrefs settings, then
 * renames its object. Every frame it fades its hint sprites to the alpha held by the train_control
 * on control_code. It flashes the scale-play overlay when the key_order_hint pref names this key
 * or a group holding it, and lets that overlay fade. A press reports order to train_control and,
 * except in one play_mode 2 case, posts a tone name to the SE_play pref; drag and release lower
 * and restore the hint sprite.
 */
using UnityEngine;

public class keyboard : MonoBehaviour
{
    /// <summary>
    /// Indexed by order for the hint and overlay colours; index 12 is the backing for keys with key
    /// above 10, and index 14 the backing for key 1 when keyboard_c_color is 1.
    /// </summary>
    public Sprite[] key_color = new Sprite[15];
    /// <summary>
    /// Letter sprites: key minus 1 picks one for keys below 10, and indexes 7 and 8 serve as the
    /// second label drawn beside a name.
    /// </summary>
    public Sprite[] note_name = new Sprite[9];
    /// <summary>
    /// Seven sprites chosen by sing_name_function from order when name_mode is 1; orders 1, 3, 6, 8
    /// and 10 show two of them stacked.
    /// </summary>
    public Sprite[] sing_name = new Sprite[7];


    public GameObject name_display;
    public GameObject name_display_2;
    public GameObject back_color;
    public GameObject hint_color;
    public GameObject scale_play_color;

    /// <summary>
    /// Start compares this with 10. Below 10 it indexes note_name as key - 1; from 10 up it takes a
    /// two-label path, and above 10 it also gets the key_color[12] backing.
    /// </summary>
    public int key;
    /// <summary>
    /// Start handles the values 0 to 11. This value also names the GameObject, indexes key_color,
    /// and is the value answer_input and key_order_hint work with.
    /// </summary>
    public int order;

    /// <summary>
    /// When false, Start blanks the hint and first name sprites and chooses no label.
    /// </summary>
    public bool enable = false;
    public string se_name;

    /// <summary>
    /// Rest height of hint_color, captured in Start before anything moves it; OnMouseDrag sets the
    /// hint 0.02 below it and OnMouseUp puts it back.
    /// </summary>
    float initial_y;
    // The group hint this key flashed for in its last Update, or -1.
    int hint_shown = -1;
    /// <summary>
    /// Found by object name in Start, so a control_code object with train_control must exist by
    /// then; Update reads hint_alpha from it every frame.
    /// </summary>
    train_control TC;
    GameObject background;
    void Start()
    {
        TC = GameObject.Find("control_code").GetComponent<train_control>();
        background = GameObject.Find("background");

        initial_y = hint_color.transform.position.y;
        if (enable)
        {
            hint_color.GetComponent<SpriteRenderer>().sprite = key_color[order];

            // name_mode 0 shows letter names from key and 1 shows sing_name labels from order; any
            // other value leaves the labels as the scene set them.
            if (PlayerPrefs.GetInt("name_mode") == 0)
            {

                if (key < 10)
                {
                    name_display.GetComponent<SpriteRenderer>().sprite = note_name[key - 1];

                    // With change_key 14, keys 7 and 4 get a second label side by side. Key 7
                    // shows note_name[0] with note_name[7], and key 4 shows note_name[3] with
                    // note_name[8]. Other keys keep note_name[key - 1].
                    if (PlayerPrefs.GetInt("change_key") == 14)
                    {
                        if (key == 7)
                        {
                            name_display.GetComponent<SpriteRenderer>().sprite = note_name[0];
                            name_display_2.GetComponent<SpriteRenderer>().sprite = note_name[7];
                            name_display.transform.position = transform.position + new Vector3(-0.025f, 0.01f, -1);
                            name_display_2.transform.position = transform.position + new Vector3(0.045f, 0.04f, -1);
                        }
                        else if (key == 4)
                        {
                            name_display.GetComponent<SpriteRenderer>().sprite = note_name[3];
                            name_display_2.GetComponent<SpriteRenderer>().sprite = note_name[8];
                            name_display.transform.position = transform.position + new Vector3(-0.025f, 0.01f, -1);
                            name_display_2.transform.position = transform.position + new Vector3(0.045f, 0.04f, -1);
                            print("!!");
                        }
                    }
                }
                else if (PlayerPrefs.GetInt("change_key") > 10 || PlayerPrefs.GetInt("change_key") == 1 || PlayerPrefs.GetInt("change_key") == 4)
                {
                    name_display.GetComponent<SpriteRenderer>().sprite = note_name[key - 11 + 1];
                    name_display_2.GetComponent<SpriteRenderer>().sprite = note_name[7];
                    // The first label sits 0.025 left and 0.01 up, the second 0.045 right and 0.04
                    // up, both 1 lower on z than the key.
                    name_display.transform.position = transform.position + new Vector3(-0.025f, 0.01f, -1);
                    name_display_2.transform.position = transform.position + new Vector3(0.045f, 0.04f, -1);
                }
                else
                {
                    name_display.GetComponent<SpriteRenderer>().sprite = note_name[key - 12 + 1];
                    name_display_2.GetComponent<SpriteRenderer>().sprite = note_name[8];
                    name_display.transform.position = transform.position + new Vector3(-0.025f, 0.01f, -1);
                    name_display_2.transform.position = transform.position + new Vector3(0.045f, 0.04f, -1);
                }
            }
            else if (PlayerPrefs.GetInt("name_mode") == 1)
            {
                // Twelve orders map onto seven sing_name indexes. Orders 0, 2, 4, 5, 7, 9 and 11
                // show one label; the rest show both neighbours, so order 3 shows sing_name[1]
                // above sing_name[2].
                if (order == 0)
                {
                    sing_name_function(0);
                }
                else if (order == 1)
                {
                    sing_name_function(0, 1);
                }
                else if (order == 2)
                {
                    sing_name_function(1);
                }
                else if (order == 3)
                {
                    sing_name_function(1, 2);
                }
                else if (order == 4)
                {
                    sing_name_function(2);
                }
                else if (order == 5)
                {
                    sing_name_function(3);
                }
                else if (order == 6)
                {
                    sing_name_function(3, 4);
                }
                else if (order == 7)
                {
                    sing_name_function(4);
                }
                else if (order == 8)
                {
                    sing_name_function(4, 5);
                }
                else if (order == 9)
                {
                    sing_name_function(5);
                }
                else if (order == 10)
                {
                    sing_name_function(5, 6);
                }
                else if (order == 11)
                {
                    sing_name_function(6);
                }
            }
        }
        else if (!enable)
        {
            // Only the hint and first label are blanked; name_display_2 keeps whatever sprite it
            // already has.
            hint_color.GetComponent<SpriteRenderer>().sprite = null;
            name_display.GetComponent<SpriteRenderer>().sprite = null;
        }

        // The backing and overlay sprites below are set for enabled and disabled keys alike.
        if (key > 10)
        {
            back_color.GetComponent<SpriteRenderer>().sprite = key_color[12];
        }
        if (PlayerPrefs.GetInt("keyboard_c_color") == 1 && key == 1)
        {
            back_color.GetComponent<SpriteRenderer>().sprite = key_color[14];
        }
        // Only the seven single-label orders get an overlay sprite here; for the other five,
        // scale_play_color keeps the sprite it already has.
        if (order == 0 || order == 2 || order == 4 || order == 5 || order == 7 || order == 9 || order == 11)
        {
            scale_play_color.GetComponent<SpriteRenderer>().sprite = key_color[order];
        }

        // For order 3 the object becomes keyboard_3.
        gameObject.name = "keyboard_" + order;
    }
    void Update()
    {
        // hint_alpha is divided by 100, so 40 gives alpha 0.4; the float cast stops integer
        // division from truncating that to 0. These three lines also reset the tint to white every
        // frame.
        hint_color.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (float)TC.hint_alpha / 100);
        name_display.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (float)TC.hint_alpha / 100);
        name_display_2.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (float)TC.hint_alpha / 100);

        // A group hint is cleared one frame after it flashed, by the first of its keys to update,
        // so every key of the group sees it whatever order the keys update in.
        if (hint_shown != -1 && PlayerPrefs.GetInt("key_order_hint") == hint_shown)
        {
            PlayerPrefs.SetInt("key_order_hint", -1);
        }
        // Reset every frame, so only a group flashed in the frame just before is cleared.
        hint_shown = -1;

        // Codes 100, 400 and 500 each flash three orders: 100 flashes 0, 4 and 7; 400 flashes 0, 5
        // and 9; 500 flashes 2, 7 and 11. Any other value is matched against order alone.
        if (PlayerPrefs.GetInt("key_order_hint") == order ||
            (PlayerPrefs.GetInt("key_order_hint") == 100 && (order == 0 || order == 4 || order == 7)) ||
            (PlayerPrefs.GetInt("key_order_hint") == 400 && (order == 0 || order == 5 || order == 9)) ||
            (PlayerPrefs.GetInt("key_order_hint") == 500 && (order == 2 || order == 7 || order == 11)))
        {
            scale_play_hint_display();
        }

        // The overlay loses 0.02 alpha per frame, so a full flash fades out over about 50 frames.
        if (scale_play_color.GetComponent<SpriteRenderer>().color.a > 0)
        {
            scale_play_color.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.02f);
        }
        // Counting the flash frame as the first, alpha lies between 0.86 and 0.7 from about the
        // 7th to the 15th frame. During that window the hint is raised back, ending the pressed
        // look set by scale_play_hint_display.
        if (scale_play_color.GetComponent<SpriteRenderer>().color.a <= 0.86f && scale_play_color.GetComponent<SpriteRenderer>().color.a >= 0.7f)
        {
            OnMouseUp();
        }
    }
    /// <summary>
    /// Single-label form: only the sprite changes, and the label keeps its current position.
    /// </summary>
    void sing_name_function(int input)
    {
        name_display.GetComponent<SpriteRenderer>().sprite = sing_name[input];
    }
    /// <summary>
    /// Stacks two labels on the key, the first 0.07 above its position and the second 0.04 below.
    /// </summary>
    void sing_name_function(int input_1, int input_2)
    {
        name_display.GetComponent<SpriteRenderer>().sprite = sing_name[input_1];
        name_display_2.GetComponent<SpriteRenderer>().sprite = sing_name[input_2];
        name_display.transform.position = transform.position + new Vector3(0, 0.07f, -1);
        name_display_2.transform.position = transform.position + new Vector3(0, -0.04f, -1);
    }
    void OnMouseDown()
    {
        // background_color gets key and order on every press, before the sound and answer steps.
        background.GetComponent<background_hint>().background_color(key, order);

        if (PlayerPrefs.GetInt("play_mode") != 2 || order != TC.get_current_quest())
        {
            // se_name is a note name followed by a one-digit octave. Its length decides whether
            // the name is 1 or 2 characters, and the octave has TC.octave added; for example "c4"
            // with octave 1 gives "tone_c5". Names longer than 3 characters would read the wrong
            // digit. The sound is skipped in play_mode 2 when this key is the current quest.
            PlayerPrefs.SetString("SE_play", "tone_" + se_name.Substring(0, ((se_name.Length == 2) ? 1 : 2)) + (int.Parse(se_name.Substring(((se_name.Length == 2) ? 1 : 2), 1)) + TC.octave));
        }
        // Called whether or not a sound was posted, so train_control sees every press.
        TC.answer_input(order);

    }
    void OnMouseDrag()
    {
        // Setting from initial_y rather than the current y keeps repeated drag frames and overlay
        // flashes from sinking the hint further.
        hint_color.transform.position = new Vector3(hint_color.transform.position.x, initial_y - 0.02f, hint_color.transform.position.z);
    }
    void OnMouseUp()
    {
        // Both OnMouseExit and the fading overlay in Update reuse this to end the pressed look.
        hint_color.transform.position = new Vector3(hint_color.transform.position.x, initial_y, hint_color.transform.position.z);
    }
    void OnMouseExit()
    {
        OnMouseUp();
    }
    void scale_play_hint_display()
    {
        // Full opacity restarts the fade that Update runs down by 0.02 per frame.
        scale_play_color.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

        OnMouseDrag();

        // A single key clears the pref to -1 at once; a group's is cleared in Update a frame later.
        if (PlayerPrefs.GetInt("key_order_hint") < 100)
        {
            PlayerPrefs.SetInt("key_order_hint", -1);
        }
        else
        {
            hint_shown = PlayerPrefs.GetInt("key_order_hint");
        }
    }
}
