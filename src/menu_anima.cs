/*
 * Switches menu pages by firing Animator triggers on the page buttons and storing the choice in
 * menu_control's page_select, which page_slide reads.
 */
using UnityEngine;

public class menu_anima : MonoBehaviour
{
    public GameObject[] page_button = new GameObject[3];
    public GameObject menu_control;

    menu_control MC;
    // Start is called before the first frame update
    void Start()
    {
        MC = menu_control.GetComponent<menu_control>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Button 0 uses the display_main trigger, and every other button uses display.
    /// </summary>
    void page_button_display(int input)
    {
        if(input == 0)
        {
            page_button[input].GetComponent<Animator>().SetTrigger("display_main");
        }
        else
        {
            page_button[input].GetComponent<Animator>().SetTrigger("display");
        }
    }

    public void page_button_select(int input)
    {
        // Picking the page already shown returns early, so no trigger fires.
        if(input == MC.page_select)
        {
            return;
        }
        for(int i = 0; i < page_button.Length; i++)
        {
            // Only the newly chosen button and the one being left get change.
            if(i == input || i == MC.page_select)
            {
            page_button[i].GetComponent<Animator>().SetTrigger("change");
            }
        }
        MC.page_select = input;
    }
}
