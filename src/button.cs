/*
 * One click handler shared by many scene buttons; the number field selects the action. OnMouseUp
 * runs that action, mostly by calling components on the code_object fields or by writing
 * PlayerPrefs keys such as "change_scene" and "practice_or_test" that other scripts poll. It then
 * restores the normal tint unless the object is note_image. OnMouseDrag darkens that tint and
 * OnMouseExit lifts it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class button : MonoBehaviour
{
	public int number;
	public GameObject code_object;
	public GameObject code_object_2;
	public GameObject code_object_3;
	public GameObject code_object_4;

	bool no_dark = false;

	// Use this for initialization
	void Start ()
	{
		if (this.gameObject.name == "note_image")
		{
			no_dark = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
		
	//滑鼠按鈕
	void OnMouseUp ()
	{
		//播放範例音(FREE VERSION)
		if (number == 1)
		{
			// While an answer is pending and training has started, the button replays the
			// question. Once train_control marks it as the next button, it advances instead.
			if (!code_object.GetComponent<train_control> ().be_next_button && code_object.GetComponent<train_control> ().get_train_start ())
			{
				code_object.GetComponent<train_control> ().play_question_se ();
			}
			else if (code_object.GetComponent<train_control> ().be_next_button)
			{
				code_object.GetComponent<train_control> ().next_button ();
			}
		}
		//播放範例音
		else if (number == 2)
		{
			code_object.GetComponent<train_control> ().play_scale_se ();
		}
		//退出
		else if (number == 3)
		{
			if (code_object.GetComponent<train_control>().get_enable() == true)
			{
				// The Menu scene is requested only while training is enabled, and enable is
				// cleared either way.
				PlayerPrefs.SetString ("change_scene", "Menu");
			}
			code_object.GetComponent<train_control> ().set_enable (false);
		}
		//series訓練
		else if (number == 4)
		{
			PlayerPrefs.SetInt ("practice_or_test", 1);
			PlayerPrefs.SetString ("change_scene", "Train");
		}
		//MENU 切換PAGE
		else if (number == 11)
		{
			// Page switches are ignored unless menu_control.enable is set. info_window.anima_end
			// sets it back when a window closes.
			if (code_object_3.GetComponent<menu_control> ().enable == true)
			{
				code_object.GetComponent<menu_anima> ().page_button_select (0);
				code_object_2.GetComponent<cemera_move> ().move_main_cemera (0);
			}
		}
		else if (number == 12)
		{
			if (code_object_3.GetComponent<menu_control> ().enable == true)
			{
				code_object.GetComponent<menu_anima> ().page_button_select (1);
				code_object_2.GetComponent<cemera_move> ().move_main_cemera (1);
			}
		}
		else if (number == 13)
		{
			//當其他info window都關閉時可以用button,避免同時開啟多個info window.
			if (code_object_3.GetComponent<menu_control> ().enable == true)
			{
				code_object.GetComponent<menu_anima> ().page_button_select (2);
				code_object_2.GetComponent<cemera_move> ().move_main_cemera (2);
			}
		}
		else if (number == 21)
		{
		    // Marks the move as coming from the result screen, which lets change_scene.anima_end
		    // show an ad before training.
		    PlayerPrefs.SetString ("change_scene", "Train");
			PlayerPrefs.SetInt ("result_to_train", 1);
		}
		else if (number == 22)
		{
			PlayerPrefs.SetString ("change_scene", "Menu");
		}
		else if (number == 31)
		{
			code_object.GetComponent<change_scene>().restore_defult_value();
			code_object_2.GetComponent<bar_controler>().position_initial();
			code_object_3.GetComponent<bar_controler>().position_initial();
		}
		else if (number == 32)
		{
			if (PlayerPrefs.GetInt("ad_free_version") == 1)
			{
				print("you had already buy it.");
			}
		}
		//返回MENU
		else if (number == 41)
		{
		 	PlayerPrefs.SetString ("change_scene", "Menu");
		}
		else if (number == 51)
		{
			//if detect mouse not in slide status
			if (code_object_2.GetComponent<screen_detecter>().MouseState != screen_detecter.State.Drag)
			{
				code_object.GetComponent<google_function>().rating_page();
			}
		}
		else if (number == 52)
		{
			if (code_object_2.GetComponent<screen_detecter>().MouseState != screen_detecter.State.Drag)
			{
				code_object.GetComponent<google_function>().send_email();
			}
		}
		else if (number == 53)
		{
			// Ignored during a drag so that a swipe ending on the button does nothing. Otherwise
			// the page jumps to its bottom_y and the menu switches to page 1.
			if (code_object_4.GetComponent<screen_detecter>().MouseState != screen_detecter.State.Drag)
			{
				code_object.transform.position = new Vector3(code_object.transform.position.x,code_object.GetComponent<page_slide>().bottom_y,code_object.transform.position.z);
				code_object_2.GetComponent<menu_anima>().page_button_select(1);
				code_object_3.GetComponent<cemera_move>().move_main_cemera(1);
			}
		}
		//離開INFO WINDOW
		else if (number == 100)
		{
			code_object.GetComponent<Animator>().SetTrigger("exit");
		}
		//其他info window
		else if (number == 101)
		{
			PlayerPrefs.SetInt ("practice_or_test", 0);
			PlayerPrefs.SetString ("change_scene", "Train");
		}
		else if (number == 102)
		{
		 	PlayerPrefs.SetInt ("practice_or_test", 1);
			PlayerPrefs.SetString ("change_scene", "Train");
		}
		else if (number == 103)
		{
			//get mastered
			if (code_object.GetComponent<info_window> ().page == 2)
			{
			 	code_object.GetComponent<Animator>().SetTrigger("exit");
			}
			//video hint
			else if (code_object.GetComponent<info_window>().page == 3)
			{
				// rewardedvideo_ad sets "show_infobox" before returning when no ad is ready. The
				// check below then opens page 6 and clears the flag; otherwise it opens page 4.
				GameObject.Find("ad_control").GetComponent<ad_control>().show_ad(1);
				code_object.SetActive(false);
				if (PlayerPrefs.GetInt("show_infobox") != 1)
				{
					code_object_2.GetComponent<menu_control>().info_window_display(4,true);
				}
				else
				{
					code_object_2.GetComponent<menu_control>().info_window_display(6,true);
					PlayerPrefs.SetInt("show_infobox",0);
				}
			}
			//random
			else if (code_object.GetComponent<info_window> ().page == 4)
			{
				// Copies the custom key pattern and octave rule into the level settings before
				// starting practice.
				PlayerPrefs.SetString ("level_key", PlayerPrefs.GetString ("custom_key"));
				PlayerPrefs.SetInt ("level_rule", PlayerPrefs.GetInt ("custom_rule"));
				PlayerPrefs.SetInt ("practice_or_test", 0);
				PlayerPrefs.SetString ("change_scene", "Train");
			}
			//six star
			else if (code_object.GetComponent<info_window>().page == 5)
			{
				code_object_3.GetComponent<google_function>().rating_page();
				code_object.GetComponent<Animator>().SetTrigger("exit");
			}
			//thank you
			else if (code_object.GetComponent<info_window>().page == 6)
			{
				code_object.GetComponent<Animator>().SetTrigger("exit");
			}
			//purchase complete
			else if (code_object.GetComponent<info_window>().page == 7)
			{
				code_object.GetComponent<Animator>().SetTrigger("exit");
			}
		}

		// Each release ends with the normal tint, after any action above.
		if (no_dark == false)
		{
			color_dark (false);
		}
	}

	void OnMouseDrag ()
	{
		if (no_dark == false)
		{
			color_dark (true);
		}
	}

	void OnMouseExit ()
	{
		if (no_dark == false)
		{
			color_dark (false);
		}
	}

	void color_dark (bool input)
	{
		if (input == true)
		{
			// Half-bright grey marks the button as held while the pointer drags over it.
			GetComponent<SpriteRenderer>().color = new Color(0.5F,0.5F,0.5F,1.0F);
		}
		else
		{
			GetComponent<SpriteRenderer>().color = new Color(1.0F,1.0F,1.0F,1.0F);
		}
	}
}
