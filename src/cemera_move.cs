/*
 * Slides the camera sideways to one of three menu page positions, with an ease-in, ease-out step.
 * move_main_cemera stores the target, the total travel and the direction. Update then moves a
 * fraction of that travel each frame, smallest near the start and the end, and snaps to the target
 * once it is reached or passed.
 */
using UnityEngine;

public class cemera_move : MonoBehaviour
{
	float distance;
	float position_goal;
	int page_select;
	bool left_right;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		float move_unit = distance/10.0F;
		float distance_now = Mathf.Abs(position_goal - transform.position.x);
		// The distance left picks the step. For example, a travel of 1.68 gives a base of 0.168,
		// so the step is 0.014 within 1/32 of either end and 0.084 in the middle half.
		if (distance_now <= distance*1.0F/32.0F || distance_now >= distance*31.0F/32.0F)
		{
			transform.position += new Vector3 (move_unit / 12.0F * ((left_right == true) ? 1 : - 1), 0, 0);
		}
		else if (distance_now <= distance*1.0F/16.0F || distance_now >= distance*15.0F/16.0F)
		{
			transform.position += new Vector3 (move_unit / 9.0F * ((left_right == true) ? 1 : - 1), 0, 0);
		}
		else if (distance_now <= distance*1.0F/8.0F || distance_now >= distance*7.0F/8.0F)
		{
			transform.position += new Vector3 (move_unit / 6.0F * ((left_right == true) ? 1 : - 1), 0, 0);
		}
		else if (distance_now <= distance*1.0F/4.0F || distance_now >= distance*3.0F/4.0F)
		{
			transform.position += new Vector3 (move_unit / 3.0F * ((left_right == true) ? 1 : - 1), 0, 0);
		}
		else
		{
			transform.position += new Vector3 (move_unit / 2.0F * ((left_right == true) ? 1 : - 1), 0, 0);
		}

		if ((left_right == true && transform.position.x >= position_goal) || (left_right == false && transform.position.x <= position_goal))
		{
			// Snapping also sets y and z to zero.
			transform.position = new Vector3(position_goal,0,0);
		}
	}

	public void move_main_cemera (int input)
        {
		float[] cemera_goal = new float[3] {0.0F, 1.68F, 3.36F};
		position_goal = cemera_goal [input];
		distance = Mathf.Abs (position_goal - transform.position.x);
	        left_right = position_goal - transform.position.x >= 0.0F? true : false;
        }
}
