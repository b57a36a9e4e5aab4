/*
 * Hides the finish object at start and shows it when a collider tagged "Player" enters this
 * trigger; Start also requests an interstitial via "Banner".
 */
using UnityEngine;

public class finishEn : MonoBehaviour {

	public GameObject finish;
	public static GameObject InterstitialBanner;
	
	public static void ShowAdmob()
	{
		if (GoogleMobileAdsScript._interstitial != null)
		{
			InterstitialBanner.SendMessageUpwards("ShowInterstitial");
		}
	}

	
	void Start () {
		finish.SetActive (false);
		InterstitialBanner = GameObject.Find("Banner");
		ShowAdmob();
		
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			finish.SetActive (true);
		}
		
	}
}
