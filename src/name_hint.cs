/*
 * Shows a coloured key with its note or sing name as an animated hint when anima_play is called
 * with a key and order. The label rules match keyboard's, but they read name_hint_mode instead of
 * name_mode and write into SpriteMask components. Each call ends by firing the Animator's play
 * trigger. Single-label cases clear name_display_2, so labels from an earlier two-label hint are
 * not left behind.
 */
using UnityEngine;

public class name_hint : MonoBehaviour
{
    /// <summary>
    /// Indexed by order; twelve entries cover orders 0 to 11.
    /// </summary>
    public Sprite[] key_color = new Sprite[12];
    public Sprite[] note_name = new Sprite[9];
    public Sprite[] sing_name = new Sprite[7];
    public GameObject name_display;
    public GameObject name_display_2;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void anima_play(int key, int order)
    {
        GetComponent<SpriteRenderer>().sprite = key_color[order];
        if (PlayerPrefs.GetInt("name_hint_mode") == 0)
        {

            if (key < 10)
            {
                name_display.GetComponent<SpriteMask>().sprite = note_name[key - 1];

                // With change_key 14 the label shifts to note_name[key], and key 7 wraps to
                // note_name[0]; so key 4 shows note_name[4] instead of note_name[3].
                if (PlayerPrefs.GetInt("change_key") == 14)
                {
                    name_display.GetComponent<SpriteMask>().sprite = note_name[(key == 7) ? 0 : key];
                }
                // A single letter label is recentred, because an earlier call may have left
                // name_display offset to the left.
                name_display.transform.position = transform.position + new Vector3(0, 0.01f, -1);


                name_display_2.GetComponent<SpriteMask>().sprite = null;
            }
            else if (PlayerPrefs.GetInt("change_key") > 10 || PlayerPrefs.GetInt("change_key") == 1 || PlayerPrefs.GetInt("change_key") == 4)
            {
                name_display.GetComponent<SpriteMask>().sprite = note_name[key - 11 + 1];
                name_display_2.GetComponent<SpriteMask>().sprite = note_name[7];
                name_display.transform.position = transform.position + new Vector3(-0.025f, 0.01f, -1);
                name_display_2.transform.position = transform.position + new Vector3(0.045f, 0.04f, -1);
            }
            else
            {
                name_display.GetComponent<SpriteMask>().sprite = note_name[key - 12 + 1];
                name_display_2.GetComponent<SpriteMask>().sprite = note_name[8];
                name_display.transform.position = transform.position + new Vector3(-0.025f, 0.01f, -1);
                name_display_2.transform.position = transform.position + new Vector3(0.045f, 0.04f, -1);
            }


        }
        else if (PlayerPrefs.GetInt("name_hint_mode") == 1)
        {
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
        GetComponent<Animator>().SetTrigger("play");
    }
    void sing_name_function(int input)
    {
        name_display.GetComponent<SpriteMask>().sprite = sing_name[input];
        name_display.transform.position = transform.position + new Vector3(0, 0.01f, -1);
        name_display_2.GetComponent<SpriteMask>().sprite = null;
    }
    void sing_name_function(int input_1, int input_2)
    {
        name_display.GetComponent<SpriteMask>().sprite = sing_name[input_1];
        name_display_2.GetComponent<SpriteMask>().sprite = sing_name[input_2];
        // Only this two-label path resets the object's scale to 1, 1, 1.
        transform.localScale = new Vector3(1, 1, 1);
        name_display.transform.position = transform.position + new Vector3(0, 0.07f, -1);
        name_display_2.transform.position = transform.position + new Vector3(0, -0.04f, -1);
    }
}
