/*
 * Opens outside pages and reacts to the ad-free purchase. send_email builds a mailto link with an
 * escaped subject and body, and rating_page opens the app's store page. On success the purchase
 * callbacks show info page 7 and set "ad_free_version"; a failure is only logged.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class google_function : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void send_email()
	{
		string email = "feedback@mail.example";
		string subject = MyEscapeURL("Perfect Pitch!");
		string body = MyEscapeURL("Please enter your message here");
		Application.OpenURL ("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	public void rating_page()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}

	public void ad_free_purchase_complete(Product product)
	{
		GameObject.Find("control_code").GetComponent<menu_control>().info_window_display(7,true);
		PlayerPrefs.SetInt("ad_free_version",1);
		print("iap complete.");
	}

	public void ad_free_purchase_failed(Product product,PurchaseFailureReason failureReason)
	{
		print("iap failed.");
	}

	string MyEscapeURL (string url)
	{
		// EscapeURL writes a space as "+", so each one is replaced with "%20" for the mailto
		// query.
		return UnityWebRequest.EscapeURL(url).Replace("+","%20");
	}
}
