using UnityEngine;
using UnityEngine.SceneManagement;

public class change_scene : MonoBehaviour
{

	string change_scene_name;
	GameObject ad_control;



	// Use this for initialization
	void Start ()
	{
		GameObject main_camera = GameObject.Find ("Main Camera");
		main_camera.GetComponent<Camera> ().aspect = (9.0F / 16.0F);

		ad_control = GameObject.Find("ad_control");

		// change_key is 0 only before defaults were first written, so this seeds a fresh install.
		if (PlayerPrefs.GetInt ("change_key") == 0)
		{
			restore_defult_value ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		//離開畫面重製場景
		if (PlayerPrefs.GetString ("change_scene") != "")
		{
			// Clearing the request right away makes one request fire the exit animation once.
			change_scene_name = PlayerPrefs.GetString ("change_scene");
			PlayerPrefs.SetString ("change_scene", "");
			this.GetComponent<Animator> ().SetTrigger ("exit");
		}

		if (Input.GetKey ("z"))
		{
			PlayerPrefs.DeleteAll ();
			restore_defult_value ();
		}
	}

	//讓動畫播放完在讀取場景
	//if reach 10 minutes or 2 or more golds, show 5-star rating.  
	public void anima_end ()
	{
		// The rating prompt is offered once, when returning to Menu, after 600 s total play or two
		// gold medals; the ad timer is reset so no ad shows on the same change.
		if (PlayerPrefs.GetInt("rating_info") == 0 && change_scene_name == "Menu")
		{
			//當玩時間累積超過10分鐘或已經通過了2個金牌
			if (PlayerPrefs.GetFloat("total_time") >= 600.0F || PlayerPrefs.GetInt("gold_medal_cnt") >= 2)
			{
				PlayerPrefs.SetInt("rating_info",1);
				PlayerPrefs.SetFloat("ad_wait",0);
			}
		}

		//播放廣告
		if (PlayerPrefs.GetFloat("ad_wait") >= 90.0F && PlayerPrefs.GetInt("ad_free_version") != 1)
		{
			if (change_scene_name == "Menu" || (change_scene_name == "Train" && PlayerPrefs.GetInt("result_to_train") == 1))
			{
				ad_control.GetComponent<ad_control>().show_ad(0);
			}
		}
		// Cleared on every scene change so the retry flag applies to one transition only.
		PlayerPrefs.SetInt("result_to_train",0);
		SceneManager.LoadScene (change_scene_name);
	}
		

	public void restore_defult_value ()
	{
		//name mode:0 = english,name_mode:1 =  c do Solfedge , name_mode:2 = c re Soldfege
		PlayerPrefs.SetInt ("name_mode", 0);
		//name_hint_mode: 0 = English first, name_hint_mode:1 =  c do Solfedge first ,name_hint_mode:2 =  c re Solfedge first
		PlayerPrefs.SetInt ("name_hint_mode",1);
		//background_hint_mode: 0 =  width: whole tone->1;semitone->0.5,height:12 ,1 = width:1,height:1, 2 = w:1,h:0.5  
		PlayerPrefs.SetInt ("background_hint_mode", 0);
		//click change key;fnction detect when change key!
		PlayerPrefs.SetInt ("change_key", 1);
		//keyboard color: 0 = black, 1 = white
		PlayerPrefs.SetInt ("keyboard_c_color", 1);
		//scale : 0 ,chord : 1
		PlayerPrefs.SetInt ("scale_or_chord", 0);
		//0 : play least one, 1 : play all simultaneously
		PlayerPrefs.SetInt ("play_mode", 0);
		//0.1~0.0
		PlayerPrefs.SetInt ("interval_time", 10);
		//sound volume : 0~100
		PlayerPrefs.SetInt("sound_volume",80);
		//test reminder : 0~1
		PlayerPrefs.SetInt ("test_reminder", 1);
		//custom key parameter setting
		PlayerPrefs.SetString ("custom_key", "100010010000");
		PlayerPrefs.SetInt ("custom_rule", 0);
		//encouraging words
		PlayerPrefs.SetInt ("encouraging_words", 1);
	}
}
