/*
 * Turns a Backspace or Escape key-up into the action picked by type. Type 1 quits, type 2 asks for
 * the Title scene while the menu is enabled or else triggers exit on an open window, and type 3
 * asks for Menu when train_control reports enabled.
 */
using UnityEngine;

public class mobile_escape_button : MonoBehaviour
{
    public int type;

    public GameObject code_object;
    public GameObject code_object_2;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Backspace) || Input.GetKeyUp(KeyCode.Escape))
        {
            if (type == 1)
            {
                Application.Quit();
            }
            else if (type == 2)
            {
                if (code_object.GetComponent<menu_control>().enable)
                {
                    // Scene changes are requested through the change_scene pref rather than loaded
                    // here.
                    PlayerPrefs.SetString("change_scene", "Title");
                }
                else if (code_object_2.activeInHierarchy)
                {
                    code_object_2.GetComponent<Animator>().SetTrigger("exit");
                }
            }
            else if (type == 3)
            {
                if (code_object.GetComponent<train_control>().get_enable())
                {
                    PlayerPrefs.SetString("change_scene", "Menu");
                }
            }

            print("!!");
        }
    }
}
