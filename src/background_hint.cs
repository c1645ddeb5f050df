/*
 * Flashes a colored hint behind a played note and fades it out. background_color picks sprites
 * from note index input_2 and "background_hint_mode", sets a starting alpha, then forwards both
 * inputs to name_hint. Update lowers that alpha each frame and writes it to the renderer pair the
 * current mode uses.
 */
using UnityEngine;

public class background_hint : MonoBehaviour
{
	public Sprite[] bg_color = new Sprite[12];
	public Sprite[] brink_color = new Sprite[12];
	/// <summary>
	/// Marks which of the 12 indices get a color of their own; for a false index the two
	/// neighbouring colors are shown instead.
	/// </summary>
	bool[] whole_tone = {true,false,true,false,true,true,false,true,false,true,false,true};

	public GameObject bg_color_1;
	public GameObject bg_color_2;
	public GameObject brink_1;
	public GameObject brink_2;
	public GameObject name_hint;
	float bg_alpha = 0.0F;
	bool half_alpha = false;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (bg_alpha > 0.0F)
		{
			if (PlayerPrefs.GetInt("background_hint_mode") == 1 || PlayerPrefs.GetInt("background_hint_mode") == 2)
			{
				if (!half_alpha)
				{
					// A half-strength flash also fades at half speed, so both last the same number
					// of frames: 0.25/0.01 = 25 and 0.125/0.005 = 25.
					bg_alpha -= 0.01F;
				}
				else{
					bg_alpha -= 0.005F;
				}
			}
			else if (PlayerPrefs.GetInt("background_hint_mode") == 0)
			{
				bg_alpha -= 0.05F;
			}
		}
		else if (bg_alpha < 0.0F)
		{
			// An overshoot below zero is clamped back on the following frame.
			bg_alpha = 0.0F;
		}
			
		if (PlayerPrefs.GetInt("background_hint_mode") == 1 || PlayerPrefs.GetInt("background_hint_mode") == 2)
		{
			bg_color_1.GetComponent<SpriteRenderer>().color = new Color (1.0F, 1.0F, 1.0F, bg_alpha);
			bg_color_2.GetComponent<SpriteRenderer>().color = new Color (1.0F, 1.0F, 1.0F, bg_alpha);
		}
		else if (PlayerPrefs.GetInt("background_hint_mode") == 0)
		{
			brink_1.GetComponent<SpriteRenderer>().color = new Color (1.0F, 1.0F, 1.0F, bg_alpha);
			brink_2.GetComponent<SpriteRenderer>().color = new Color (1.0F, 1.0F, 1.0F, bg_alpha);
		}
	}

	public void background_color (int input_1,int input_2)
	{
        if (PlayerPrefs.GetInt("background_hint_mode") == 1 || PlayerPrefs.GetInt("background_hint_mode") == 2)
		{
            bg_alpha = 0.25F;
		    // Mode 1 always shows a single color; mode 2 does so only for whole-tone indices.
		    if (whole_tone[input_2] || PlayerPrefs.GetInt("background_hint_mode") == 1)
		    {
		    	bg_color_1.GetComponent<SpriteRenderer> ().sprite = bg_color [input_2];
		    	bg_color_2.GetComponent<SpriteRenderer> ().sprite = null;
		    	half_alpha = false;
            }
		    else 
		    {
		    	// Example: index 3 shows colors 2 and 4. The ternaries wrap past either end of the
		    	// array.
		    	bg_color_1.GetComponent<SpriteRenderer> ().sprite = bg_color [(input_2 -1 >= 0) ? input_2 - 1 : bg_color.Length - 1];
		    	bg_color_2.GetComponent<SpriteRenderer> ().sprite = bg_color [(input_2 + 1 <= bg_color.Length - 1) ? input_2 + 1 : 0];
		    	bg_alpha /= 2.0F;
		    	half_alpha = true;
		    }
        }
        else if (PlayerPrefs.GetInt("background_hint_mode") == 0)
		{
			// Mode 0 starts fully opaque and fades by 0.05 per frame, so it lasts 20 frames.
			bg_alpha = 1.0F;
			if (whole_tone [input_2])
			{
				brink_1.GetComponent<SpriteRenderer> ().sprite = brink_color [input_2];
				brink_2.GetComponent<SpriteRenderer> ().sprite = brink_color [input_2];
			}
			else
			{
				brink_1.GetComponent<SpriteRenderer> ().sprite = brink_color [(input_2 -1 >= 0)? input_2 - 1 : brink_color.Length -1];
				brink_2.GetComponent<SpriteRenderer> ().sprite = brink_color [(input_2 + 1 <= brink_color.Length - 1)? input_2 + 1 : 0];
			}
		}
		name_hint.GetComponent<name_hint> ().anima_play (input_1, input_2);
    }
}
