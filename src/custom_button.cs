/*
 * A toggle in the custom key editor. It is bound either to one character of the "custom_key"
 * string or, when is_octave is set, to one flag of the rule row that "custom_rule" selects. Update
 * redraws it from PlayerPrefs each frame. A release flips that key character or looks up a new
 * rule index, and a drag shrinks the button while it is held.
 */
using UnityEngine;

public class custom_button : MonoBehaviour
{
	public bool is_octave;
	public int order;
	public Sprite img_light;
	public Sprite img_dark;
	/// <summary>
	/// Each row is one combination of three flags, and custom_rule stores the row index. All eight
	/// combinations appear exactly once, including all-false.
	/// </summary>
	bool[][] rule = new bool[][]
	{
		new bool[]{false,true,false},
		new bool[]{false,false,false},
		new bool[]{false,false,true},
		new bool[]{false,true,true},
		new bool[]{true,false,false},
		new bool[]{true,true,false},
		new bool[]{true,true,true},
		new bool[]{true,false,true},
	};

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (is_octave)
		{
			GetComponent<SpriteRenderer>().sprite = (rule[PlayerPrefs.GetInt("custom_rule")][order])? img_light : img_dark;
		}
		else
		{
			GetComponent<SpriteRenderer> ().sprite = (PlayerPrefs.GetString ("custom_key").Substring (order, 1) == "1")? img_light : img_dark;
		}
	}

	void OnMouseDrag()
	{
		transform.localScale = new Vector3(0.9F,0.9F,1.0F);
	}

	void OnMouseExit()
	{
		transform.localScale = new Vector3(1.0F,1.0F,1.0F);
	}

	void OnMouseUp()
	{
		if (is_octave)
		{
			set_rule ();
		}
		else
		{
			change_custom_key ();
		}
		transform.localScale = new Vector3(1.0F,1.0F,1.0F);
	}

	void change_custom_key()
	{
		string custom_key = PlayerPrefs.GetString("custom_key");
		//只剩1個且當前是一，則不改變
		if (only_one_detect () && custom_key.Substring (order, 1) == "1")
		{
			return;
		}

		// Rebuilds the string in PlayerPrefs one character at a time and flips only the character
		// at order. For example, "100010010000" with order 1 becomes "110010010000".
		PlayerPrefs.SetString("custom_key","");
		for (int cnt = 0;cnt < custom_key.Length;cnt ++)
		{
			if (order == cnt)
			{
				if (custom_key.Substring (cnt, 1) == "0")
				{
					PlayerPrefs.SetString("custom_key", PlayerPrefs.GetString("custom_key") + "1");
				}
				else if (custom_key.Substring (cnt, 1) == "1")
				{
					PlayerPrefs.SetString("custom_key", PlayerPrefs.GetString("custom_key") + "0");
				}
			}
			else
			{
				PlayerPrefs.SetString("custom_key", PlayerPrefs.GetString("custom_key") + custom_key.Substring(cnt,1));
			}
		}
	}

	void set_rule ()
	{
		//尋找目前的rule是哪個
		int now_rule = PlayerPrefs.GetInt ("custom_rule");
		bool[] tem = new bool[3];
		for (int i = 0;i < tem.Length;i ++)
		{
			tem [i] = rule [now_rule] [i];
		}

		//改變
		tem [order] = (tem [order] == true) ? false : true;

		//如果都沒按到，則2會亮
		if (tem [0] == false && tem [1] == false && tem [2] == false)
		{
			tem [1] = true;
		}

		// Finds the row equal to the new flags. Every combination is listed, so exactly one row
		// matches and sets "custom_rule".
		for (int h = 0;h < rule.Length; h ++)
		{
			for (int i = 0;i < 3;i ++)
			{
				if (tem [i] != rule [h] [i])
				{
					break;
				}
				else if ((i == 2) && (tem [2] == rule[h] [i]))
				{
					PlayerPrefs.SetInt ("custom_rule", h);
				}
			}
		}
	}

	bool only_one_detect()
	{
		string custom_key = PlayerPrefs.GetString("custom_key");
		int sum = 0;
		for (int i = 0;i < custom_key.Length; i ++)
		{
			if (custom_key.Substring (i, 1) == "1")
			{
				sum ++;
			}
		}

		//只有一個是1的
		if (sum != 1)
		{
			return false;
		}
		return true;
	}
}
