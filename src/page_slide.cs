/*
 * Scrolls a menu page vertically. While its page is selected and the menu is enabled, a drag moves
 * the page with the pointer, and releasing after a drag starts a glide that slows each frame. The
 * position is held between the starting y and bottom_y. Setting bar_using to true pauses all
 * movement until screen_detecter next reports a release.
 */
using UnityEngine;

public class page_slide : MonoBehaviour
{
    public GameObject SD_object;
    public GameObject MC_object;

    public int page_index;

    public float bottom_y;

    public bool bar_using;

    float slide_speed;
    float position_y;
    float intial_y;

    screen_detecter SD;
    menu_control MC;
    // Start is called before the first frame update
    void Start()
    {
        bar_using = false;

        position_y = transform.position.y;
        intial_y = transform.position.y;

        MC = MC_object.GetComponent<menu_control>();
        SD = SD_object.GetComponent<screen_detecter>();
    }

    // Update is called once per frame
    void Update()
    {
        if (SD.MouseState == screen_detecter.State.DownUp || SD.MouseState == screen_detecter.State.DragUp)
        {
            bar_using = false;
        }
        if (bar_using)
        {
            return;
        }
        if (MC.enable && MC.page_select == page_index)
        {

            if (SD.MouseState == screen_detecter.State.Drag)
            {
                // Offsets from the y recorded before the drag by how far the pointer has moved
                // since Mouse_y_first.
                transform.position = new Vector3(transform.position.x, position_y + SD.Mouse_y - SD.Mouse_y_first, transform.position.z);
            }
            else
            {
                // Outside a drag the current y is stored, so the next drag starts from wherever
                // the glide left the page.
                position_y = transform.position.y;

            }
            if (SD.MouseState == screen_detecter.State.DragUp && SD.Mouse_y_last[0] != SD.Mouse_y)
            {
                slide_speed = SD.max_distance_y;
            }

        }
        transform.position = transform.position + new Vector3(0, slide_speed, 0);
        if (Mathf.Abs(slide_speed) < 0.001f)
        {
            slide_speed = 0;
        }
        else
        {
            // Speed shrinks by 5% per frame and snaps to 0 below 0.001, so a speed of 0.1 stops
            // after about 90 frames.
            slide_speed *= 0.95f;
        }
        // intial_y is the lowest allowed y and bottom_y the highest.
        if (transform.position.y < intial_y)
        {
            transform.position = new Vector3(transform.position.x, intial_y, transform.position.z);
        }
        else if (transform.position.y > bottom_y)
        {
            transform.position = new Vector3(transform.position.x, bottom_y, transform.position.z);
        }
    }
}
