/*
 * A draggable slider knob that edits an integer PlayerPrefs entry between min_value and max_value.
 * Start measures the track from the knob's starting offset to back_line, then places the knob from
 * the stored value. OnMouseOver reads press and drag states from screen_detecter, marks page_slide
 * as busy, snaps the knob to the nearest step and writes that value. For types 0 and 1, Update
 * draws the value as digit sprites.
 */
using UnityEngine;

public class bar_controler : MonoBehaviour
{
	public GameObject back_line;
	public GameObject SD_object;
	public GameObject PS_object;

	public GameObject number_10;
	public GameObject number_01;
	public GameObject number_100;
	public GameObject number_percnet;
	public Sprite[] number_img = new Sprite[10];

	public string player_prefs;
	public int max_value;
	public int min_value;
	
	public int type; //type 0 = ex:5, type 1 = ex:0~100, type 2 = %
	float distance;
	float distance_half;
	float start_spot;

	float number_distance;
	float[] number_x;
	screen_detecter SD;
	page_slide PS;
	float collider_x;
	float collider_y;

	// Use this for initialization
	void Start ()
	{
		SD = SD_object.GetComponent<screen_detecter> ();
		PS = PS_object.GetComponent<page_slide> ();

		// The knob's scene position is taken as the right end of the track, mirrored about
		// back_line. For example, a knob at 1.0 and back_line at 0.4 give a half of 0.6, a width
		// of 1.2 and a left end at -0.2.
		distance_half = transform.position.x - back_line.transform.position.x;
		distance = distance_half * 2.0F;
		start_spot = back_line.transform.position.x - distance_half;

		if (type == 1)
		{
			number_distance = number_10.transform.position.x - number_100.transform.position.x;
			number_x = new float[]{number_100.transform.position.x, number_10.transform.position.x, number_01.transform.position.x, number_percnet.transform.position.x}; 
		}
		position_initial ();
		collider_x = GetComponent<BoxCollider2D> ().size.x;
		collider_y = GetComponent<BoxCollider2D> ().size.y;
	}

	//初始化位子
	public void position_initial()
	{
		// Maps the stored value linearly onto the track, and the 1.0F factor forces float
		// division. For example, value 50 in the range 0..100 puts the knob at start_spot + 0.5 *
		// distance.
		transform.position = new Vector3(start_spot + ((PlayerPrefs.GetInt(player_prefs) - min_value)*1.0F / (max_value - min_value)) * distance ,transform.position.y,transform.position.z);
	}

	// Update is called once per frame
	void Update ()
	{
		if (type == 0)
		{
			// Only two digits are drawn, so the value must stay within 0..99 here to keep the
			// sprite index in range.
			number_10.GetComponent<SpriteRenderer>().sprite = number_img[PlayerPrefs.GetInt(player_prefs)/10];
			number_01.GetComponent<SpriteRenderer>().sprite = number_img[PlayerPrefs.GetInt(player_prefs)%10];
		}
		else if (type == 1)
		{
			if (PlayerPrefs.GetInt(player_prefs) == 100)
			{
				number_100.GetComponent<SpriteRenderer>().sprite = number_img[1];
				number_10.GetComponent<SpriteRenderer>().sprite = number_img[0];
				number_01.GetComponent<SpriteRenderer>().sprite = number_img[0];
				// At 100 a third digit appears and all digits sit at their recorded positions.
				// Below 100, all four shift left by one digit spacing to close the gap.
				have_hundred_position (0.0F);
			}
			else
			{
				number_100.GetComponent<SpriteRenderer>().sprite = null;
				number_10.GetComponent<SpriteRenderer>().sprite = number_img[PlayerPrefs.GetInt(player_prefs)/10];
				number_01.GetComponent<SpriteRenderer>().sprite = number_img[PlayerPrefs.GetInt(player_prefs)%10];
				have_hundred_position (number_distance);
			}
		}
	}

	void have_hundred_position(float distance)
	{
		GameObject[] number = {number_100,number_10,number_01,number_percnet}; 
		for (int cnt = 0;cnt < number.Length;cnt ++)
		{
			number[cnt].transform.position = new Vector3(number_x[cnt]-distance,number[cnt].transform.position.y,number[cnt].transform.position.z);
		}
	}

	//滑鼠接觸
	void OnMouseOver()
	{
		//按下時
		if (SD.MouseState == screen_detecter.State.Down)
		{
			PS.bar_using = true;
			// Widens the collider to 1 unit while pressed, so OnMouseOver keeps firing as the
			// pointer moves away from the knob during the drag.
			GetComponent<BoxCollider2D>().size = new Vector3(1.0F,collider_y);
		}
		//拖曳時
		if (SD.MouseState == screen_detecter.State.Drag && PS.bar_using)
		{
			float mouse_x = start_spot + ((SD.Mouse_x - start_spot));
			float each_distance = distance / (max_value - min_value);
			// Snaps to the step whose half-step window holds the pointer. A pointer beyond either
			// end matches no step and leaves the knob and value unchanged.
			for (int i = 0;i <= max_value-min_value;i ++)
			{
				float bar_x = start_spot + i * each_distance;
				if (mouse_x >= bar_x - each_distance*0.5 && mouse_x < bar_x + each_distance*0.5)
				{
					transform.position = new Vector3(bar_x,transform.position.y,transform.position.z);
					PlayerPrefs.SetInt(player_prefs,min_value + i);
					break;
				}
			}
		}
		if (SD.MouseState == screen_detecter.State.DownUp || SD.MouseState == screen_detecter.State.DragUp)
		{
			GetComponent<BoxCollider2D>().size = new Vector3(collider_x,collider_y);
		}
	}

	//滑鼠離開
	void OnMouseExit()
	{
		GetComponent<BoxCollider2D>().size = new Vector3(collider_x,collider_y);
	}

}
