using UnityEngine;

//Detect mouse drag state.

public class screen_detecter : MonoBehaviour
{
    /// <summary>
    /// Release states are one-frame pulses between a press and None.
    /// </summary>
    public enum State
    {
        None,
        Down,
        Drag,
        DownUp,
        DragUp
    };
    public State MouseState; //Mouse state.
    public float Mouse_x;    //Mouse x position.
    public float Mouse_y;    //Mouse y position.

    public float Mouse_x_first;  //Mouse x position first.
    public float Mouse_y_first;  //Mouse y position first.

    public float max_distance_y;

    public float[] Mouse_x_last;  //Mouse x position last.
    public float[] Mouse_y_last;  //Mouse y position last.

    // Start is called before the first frame update

    void Start()
    {
        MouseState = State.None;

        Mouse_x_last = new float[2];
        Mouse_y_last = new float[2];
    }

    // Update is called once per frame

    void Update()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // Shift history before reading the new position, so Mouse_x_last[0] holds the previous
        // frame's value when compared below.
        mouse_last_update(Mouse_x_last, Mouse_x);    //Refresh Mouse_x_last.
        mouse_last_update(Mouse_y_last, Mouse_y);    //Refresh Mouse_y_last.

        Mouse_x = mousePos.x;                        //update Mouse_x and Mouse_y at this frame.
        Mouse_y = mousePos.y;

        if (Input.GetMouseButton(0))      //If left mouse button is clicked.
        {
            if (MouseState == State.None)
            {
                MouseState = State.Down;            //If mouse state is None, mouse state change to Down.

                Mouse_x_first = Mouse_x;
                Mouse_y_first = Mouse_y;

                // Fill the whole history with the press point so the first Drag check does not
                // compare against a stale release position.
                mouse_last_initial(Mouse_x_last, Mouse_x);
                mouse_last_initial(Mouse_y_last, Mouse_y);
            }
            else if (MouseState == State.Down && (Mouse_x != Mouse_x_last[0] || Mouse_y != Mouse_y_last[0]))
            {
                MouseState = State.Drag;    //If mouse state is Down and mouse position is changing, mouse state change to Drag.
            }
        }
        else
        {
            if (MouseState == State.Down)
            {
                MouseState = State.DownUp;  //If mouse state is Down and mouse left button is not clicked, mouse state change to DownUp.
            }
            else if (MouseState == State.Drag)
            {
                MouseState = State.DragUp;  //If mouse state is Drag and mouse left button is not clicked, mouse state change to DragUp.
            }
            else if (MouseState == State.DownUp || MouseState == State.DragUp)
            {
                MouseState = State.None;    //If mouse state is DownUp or DragUp, mouse state change to None.
            }
        }
        // Positive when the pointer moved up since the previous frame; stage_bar uses it as the
        // fling speed on release.
        max_distance_y = Mouse_y - Mouse_y_last[0];
    }

    /// <summary>
    /// Shifts the array right by one and puts the new value at index 0; the oldest entry drops off.
    /// </summary>
    private void mouse_last_update(float[] input, float input_2)
    {
        for (int i = input.Length - 1; i > 0; i--)
        {
            input[i] = input[i - 1];
        }
        input[0] = input_2;
    }

    private void mouse_last_initial(float[] input, float input_2)
    {
        for (int i = 0; i < input.Length; i++)
        {
            input[i] = input_2;
        }
    }
}
