/*
 * Plays sound effects requested through the PlayerPrefs string SE_play, which acts as a one-entry
 * mailbox. A non-empty value is played once and then cleared. Start also clears it, so a value
 * saved by an earlier run is not replayed. Volume comes from the stored sound_volume percentage,
 * e.g. 80 gives 0.8. tone_sort lists the clip arrays in the same order as the name array in
 * Update, so one index selects both.
 */
using UnityEngine;

public class train_audio : MonoBehaviour
{
    public AudioClip c_scale;
    public AudioClip c_chord;
    public AudioClip[] scale = new AudioClip[12];
    public AudioClip[] chord = new AudioClip[12];
    public AudioClip[] tone_c;
    public AudioClip[] tone_cd;
    public AudioClip[] tone_d;
    public AudioClip[] tone_de;
    public AudioClip[] tone_e;
    public AudioClip[] tone_f;
    public AudioClip[] tone_fg;
    public AudioClip[] tone_g;
    public AudioClip[] tone_ga;
    public AudioClip[] tone_a;
    public AudioClip[] tone_ab;
    public AudioClip[] tone_b;
    
    AudioClip[][] tone_sort;

    void Start()
    {
        tone_sort = new AudioClip[][] { tone_c, tone_cd, tone_d, tone_de, tone_e, tone_f, tone_fg, tone_g, tone_ga, tone_a, tone_ab, tone_b };

        this.GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("sound_volume") / 100f;

        PlayerPrefs.SetString("SE_play", "");
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetString("SE_play") == "")
        {
            return;
        }

        string[] name = new string[] { "c", "cd", "d", "de", "e", "f", "fg", "g", "ga", "a", "ab", "b" };

        for (int i = 0; i < name.Length; i++)
        {
            string now_string = PlayerPrefs.GetString("SE_play");
            if (now_string.Substring(0,4) == "tone")
            {
                // A 7-character request has a one-letter name at index 5, and a longer one has two
                // letters. The last digit minus 2 picks the clip, so "tone_c4" plays tone_c[2].
                if ((now_string.Length == 7 ? now_string.Substring(5, 1) : now_string.Substring(5, 2)) == name[i])
                {
                    this.GetComponent<AudioSource>().PlayOneShot(tone_sort[i][int.Parse(now_string.Substring(now_string.Length - 1, 1)) - 2]);
                }
            }

            if (now_string.Substring(0, 5) == "scale")
            {
                // Here the name starts at index 6, so "scale_d" has a one-letter name and
                // "scale_cd" has a two-letter one.
                if ((now_string.Length == 7 ? now_string.Substring(6, 1) : now_string.Substring(6, 2)) == name[i])
                {
                    this.GetComponent<AudioSource>().PlayOneShot(scale[i]);
                }
            }

            if (now_string.Substring(0, 5) == "chord")
            {
                if ((now_string.Length == 7 ? now_string.Substring(6, 1) : now_string.Substring(6, 2)) == name[i])
                {
                    this.GetComponent<AudioSource>().PlayOneShot(chord[i]);
                }
            }
        }

        PlayerPrefs.SetString("SE_play", "");
    }
}
