/*
 * Shows a colored hint sprite that fades out. hint_display picks the sprite and sets the starting
 * alpha from a 0–100 percentage. Update lowers it by 0.01 per frame and clamps it at zero, so a
 * value of 50 fades out in 50 frames.
 */
using UnityEngine;

public class image_hint : MonoBehaviour
{
	public Sprite[] color = new Sprite[12];
	public GameObject hint_1;
	public GameObject hint_2;
	float display_time = 0.0F;
	float hint_alpha = 0.0F;
	float alpha_unit;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (hint_alpha > 0.0F)
		{
			hint_alpha -= alpha_unit;
		}
		if (hint_alpha < 0.0F)
		{
			hint_alpha = 0.0F;
		}
		hint_1.GetComponent<SpriteRenderer>().color = new Color (1.0F, 1.0F, 1.0F, hint_alpha); 
	}

	public void hint_display (int input_1 , int input_2)
	{
		hint_1.GetComponent<SpriteRenderer>().sprite = color[input_1];
		hint_alpha = input_2 / 100.0F;
		alpha_unit = 1.0F/100.0F;
	}
}
