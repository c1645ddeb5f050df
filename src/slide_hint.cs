/*
 * Shows a swipe hint on each of three menu pages once that page has been open for five seconds,
 * and turns that page's hint off for good once the player scrolls it. Each page has its own timer,
 * which runs only while the menu control is enabled. All three timers reset whenever the selected
 * page changes. A scroll is detected when an object on the page rises 0.2 units above its recorded
 * starting y. That sets a PlayerPrefs flag which stops the hint from showing on that page again.
 */
using UnityEngine;

public class slide_hint : MonoBehaviour
{
    public GameObject MC_object;
    public GameObject slide_anima;
    public GameObject option;
    public GameObject bar_0;
    public GameObject about;

    private float timer_1;
    private float timer_2;
    private float timer_3;

    private float bar_0_y;
    private float option_y;
    private float about_y;

    private int now_page_select;

    private menu_control MC;

    // Start is called before the first frame update
    void Start()
    {
        MC = MC_object.GetComponent<menu_control>();
        now_page_select = MC.page_select;
        option_y = option.transform.position.y;
        about_y = about.transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // The bar list is spawned at runtime, so a placeholder named "null" is replaced by the
        // spawned "bar_0(Clone)". Its resting y is recorded at that point.
        if (bar_0.gameObject.name == "null" && GameObject.Find("bar_0(Clone)").gameObject != null)
        {
            bar_0 = GameObject.Find("bar_0(Clone)");
            bar_0_y = bar_0.transform.position.y;
        }

        if (MC.enable)
        {
            if (MC.page_select == 0)
            {
                timer_1 += Time.deltaTime;
            }
            else if (MC.page_select == 1)
            {
                timer_2 += Time.deltaTime;
            }
            else if (MC.page_select == 2)
            {
                timer_3 += Time.deltaTime;
            }
        }
        
        if (now_page_select != MC.page_select)
        {
            timer_1 = 0;
            timer_2 = 0;
            timer_3 = 0;

            now_page_select = MC.page_select;
            slide_anima.SetActive(false);
        }

        if (MC.page_select == 0 && timer_1 >= 5 && PlayerPrefs.GetInt("close_slide_hint_train") == 0)
        {
            slide_anima.SetActive(true);
        }
        else if (MC.page_select == 1 && timer_2 >= 5 && PlayerPrefs.GetInt("close_slide_hint_option") == 0)
        {
            slide_anima.SetActive(true);
        }
        else if (MC.page_select == 2 && timer_3 >= 5 && PlayerPrefs.GetInt("close_slide_hint_about") == 0)
        {
            slide_anima.SetActive(true);
        }

        if (bar_0.transform.position.y >= bar_0_y + 0.2f)
        {
            PlayerPrefs.SetInt("close_slide_hint_train", 1);
        }
        if (option.transform.position.y >= option_y + 0.2f)
        {
            PlayerPrefs.SetInt("close_slide_hint_option", 1);
        }
        if (about.transform.position.y >= about_y + 0.2f)
        {
            PlayerPrefs.SetInt("close_slide_hint_about", 1);
        }

        // Runs after the show checks, so a page whose flag is set hides the hint in the same
        // frame, even if its timer has passed five seconds.
        if ((MC.page_select == 0 && PlayerPrefs.GetInt("close_slide_hint_train") == 1) || (MC.page_select == 1 && PlayerPrefs.GetInt("close_slide_hint_option") == 1) || (MC.page_select == 2 && PlayerPrefs.GetInt("close_slide_hint_about") == 1))
        {
            slide_anima.SetActive(false);
        }
    }
}
