/*
 * Start forces the camera to a 9:16 aspect. animetion with id 1 enables the menu code, and with id
 * 2 it resets the ad timer and loads Title. The scale methods pass a key index or this object's
 * text to other code through PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class anima : MonoBehaviour
{
	public GameObject code_object;
	public string text;

	// Use this for initialization
	void Start ()
	{
		GameObject main_camera = GameObject.Find ("Main Camera");
		main_camera.GetComponent<Camera> ().aspect = (9.0F / 16.0F);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void animetion (int id)
	{
		//進入頁1，讓此頁的code物件生效
		if (id == 1) {
			code_object.GetComponent<menu_control> ().enable = true;
		}
		else if (id == 2) {
			PlayerPrefs.SetFloat ("ad_wait", 0.0F);
			SceneManager.LoadScene ("Title");
		}
	}

	void scale_play_tone (int input)
	{
		PlayerPrefs.SetInt ("key_order_hint", input);
	}

	void scale_play ()
	{
		PlayerPrefs.SetString ("SE_play", text);
	}
}
