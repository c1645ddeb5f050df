/*
 * A popup with seven pages. initial shows only the page whose number (1 to 7) matches page, plus
 * the OK button when ok_display is set. anima_end hides the popup and sets menu_control.enable
 * again so the menu buttons respond.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class info_window : MonoBehaviour
{
	public GameObject control_code;
	public GameObject ok_button;

	menu_control MC;

	public GameObject[] pages = new GameObject[7];
	public int page;
	public bool ok_display;

	// Use this for initialization
	void Start ()
	{
		MC = control_code.GetComponent<menu_control>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}



	public void anima_end ()
	{
		MC.enable = true;
		this.gameObject.SetActive (false);
	}

	public void initial ()
	{

		pages [0].SetActive (page == 1);
		pages [1].SetActive (page == 2);
		pages [2].SetActive (page == 3);
		pages [3].SetActive (page == 4);
		pages [4].SetActive (page == 5);
		pages [5].SetActive (page == 6);
		pages [6].SetActive (page == 7);
		ok_button.SetActive (ok_display);
	}
}
