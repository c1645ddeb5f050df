/*
 * Keeps one ad manager alive across scenes and tracks play time in PlayerPrefs. Update grows
 * "ad_wait" each frame until it reaches 600 seconds, unless the ad-free flag is set, and always
 * grows "total_time". show_ad picks the plain or the rewarded video, and ad_result restarts
 * "ad_wait" after a finished or skipped ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ad_control : MonoBehaviour
{
    public static ad_control instance;
	private string game_id = "YOUR_GAME_ID";
	private string ad_video = "video";
	private string ad_rewardedvideo = "rewardedVideo";

	void Awake() { 
		// A later copy that arrives with a reloaded scene destroys itself, so the ad service is
		// initialized only once.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject); 
			Advertisement.Initialize(game_id);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	// Update is called once per frame
	void Update ()
	{
		float ad_wait = PlayerPrefs.GetFloat("ad_wait");
		if (ad_wait < 600.0F && PlayerPrefs.GetInt("ad_free_version") != 1)
		{
			PlayerPrefs.SetFloat("ad_wait",ad_wait+Time.deltaTime);
		}
		PlayerPrefs.SetFloat("total_time",PlayerPrefs.GetFloat("total_time")+Time.deltaTime);
	}
	// 0 = video ad, 1 = rewardedvideo ad
	public void show_ad(int input)
	{
		if (input == 0)
		{
			video_ad ();
		}
		if (input == 1)
		{
			rewardedvideo_ad ();
		}
	}

	public void video_ad ()
	{
		if (Advertisement.IsReady (ad_video)) {
			var options = new ShowOptions { resultCallback = ad_result };
			Advertisement.Show (ad_video, options);
		} else {
			print ("video fail");
		}
	}

	public void rewardedvideo_ad ()
	{
		if (Advertisement.IsReady (ad_rewardedvideo)) {
			var options = new ShowOptions { resultCallback = ad_result };
			Advertisement.Show (ad_rewardedvideo, options);
		} else {
			print ("rewardedvideo fail");
			// The flag tells the button that asked for the ad to show a different info page.
			PlayerPrefs.SetInt ("show_infobox", 1);
		}
	}
	// 0 = Failed, 1 = Skipped, 2 = Finished
	void ad_result (ShowResult input)
	{
		switch (input)
		{
		case ShowResult.Finished:
			print ("finshed");
			PlayerPrefs.SetFloat ("ad_wait", 0);
			break;
		case ShowResult.Skipped:
			print ("skipped");
			PlayerPrefs.SetFloat ("ad_wait", 0);
			break;
		// A failed show leaves "ad_wait" as it was, so the next scene change can try again.
		case ShowResult.Failed:
			print ("failed");
			break;
		}
	}
}
