/*
 * Floats a tap hint 0.4 units above the keyboard object for the current quest, shown only to
 * players with fewer than five correct answers in total. The timer runs only while get_wait
 * returns -1, and after three seconds the image fades in by 0.02 alpha per frame. Any change to
 * the stored correct_total resets the timer and fades the image out by 0.1 per frame.
 */
using UnityEngine;

public class tap_hint : MonoBehaviour
{
    public GameObject train_control;
    public GameObject image;
    public float time;

    private int correct_now;
    private int alpha_state;
    
    private train_control TC;
    
    // Start is called before the first frame update
    void Start()
    {
        // Hidden from the start in test mode or once five answers have been counted as correct.
        if (PlayerPrefs.GetInt("correct_total") >= 5 || PlayerPrefs.GetInt("practice_or_test") == 1)
        {
            this.gameObject.SetActive(false);
        }
        correct_now = PlayerPrefs.GetInt("correct_total");
        TC = this.train_control.GetComponent<train_control>();
        time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("correct_total") < 5)
        {
            if (TC.get_wait() == -1)
            {
                time += Time.deltaTime;
            }
            if (time > 3f)
            {
                alpha_state = 1;
            }
        }

        if (correct_now != PlayerPrefs.GetInt("correct_total"))
        {
            time = 0;

            alpha_state = -1;
            correct_now = PlayerPrefs.GetInt("correct_total");
        }

        if (alpha_state == 1 && image.GetComponent<SpriteRenderer>().color.a < 1)
        {
            image.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.02f);
        }
        else if (alpha_state == -1 && image.GetComponent<SpriteRenderer>().color.a > 0)
        {
            image.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.1f);
        }

        this.gameObject.transform.position = GameObject.Find("keyboard_" + TC.get_current_quest()).transform.position + new Vector3(0,0.4f);
    }
}
