/*
 * Provides show and hide helpers for the title screen's children, its tap hint and its wall
 * object. On Start, it scatters one medal copy for each level that has a record of 20 or less. All
 * copies come from one template whose sprites are swapped just before each Instantiate, so each
 * copy carries the sprites set for it.
 */
using UnityEngine;

public class title_control : MonoBehaviour
{
    public GameObject tap_hint;
    public GameObject medal;
    public GameObject wall_u;
    public Sprite[] medal_img = new Sprite[4];
    public Sprite[] medal_img_back = new Sprite[4];

    public void anima_set_active(int input)
    {
        this.transform.GetChild(input).gameObject.SetActive(true);
    }

    public void anima_tap_hint_display()
    {
        this.tap_hint.SetActive(true);
    }

    public void anima_wall_u_lock()
    {
        wall_u.SetActive(true);
    }

    public void anima_set_child_not_active()
    {
        // Hides the first nine children by index, plus the tap hint, so the object needs at least
        // nine children.
        for (int i = 0; i < 9; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }
        this.tap_hint.SetActive(false);
    }

    private void medal_create()
    {
        int[] scale_order = new int[] { 1, 11, 2, 12, 3, 4, 14, 5, 15, 6, 16, 7 };

        int rank = -1;
        for (int scale_cnt = 0; scale_cnt < scale_order.Length; scale_cnt++)
        {
            for (int level_cnt = 1; level_cnt < 100; level_cnt++)
            {
                // Scans levels 1 to 99 for each of the twelve key values, using the same
                // key_level_record entries that stage_bar reads.
                int record = PlayerPrefs.GetInt(scale_order[scale_cnt] + "_" + level_cnt + "_record");    //Get level record.
                if (record != 0)
                {
                    // Uses the same thresholds as the bar medal: 5, 10, 15 and 20 give ranks 3 to
                    // 0. A record above 20 leaves rank at -1, so nothing is spawned.
                    if (record <= 5)
                    {
                        rank = 3;
                    }
                    else if (record <= 10)
                    {
                        rank = 2;
                    }
                    else if (record <= 15)
                    {
                        rank = 1;
                    }
                    else if (record <= 20)
                    {
                        rank = 0;
                    }
                }

                if (rank != -1)
                {
                    medal.GetComponent<SpriteRenderer>().sprite = medal_img[rank];
                    medal.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = medal_img_back[rank];
                    // Places the copy at a random x from -0.7 to 0.7 and y from 1.7 to 4.3, with a
                    // whole-degree rotation from 0 to 359. rank is then reset so the next level
                    // starts with no rank.
                    Instantiate(medal, new Vector3(Random.Range(-0.7f, 0.7f), Random.Range(1.7f, 4.3f), medal.transform.position.z), Quaternion.Euler(new Vector3(0,0, Random.Range(0,360))));
                    rank = -1;
                }
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        medal_create();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
