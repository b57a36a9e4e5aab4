/*
 * Counts finish-line crossings for the player and for colliders tagged "Fire". The player's first
 * crossing ends the race: it is lost if a "Fire" crossing came first; otherwise unlockLevel is
 * saved under "LevelSave" and the race is won.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	
	public static Score Instance;
												//подсчет кругов пройденных

	public int laps;							
	public int lapsAI;
	public int unlockLevel;


	public static GameObject InterstitialBanner;



	
	public static void ShowAdmob()
	{
		if (GoogleMobileAdsScript._interstitial != null)
		{
			InterstitialBanner.SendMessageUpwards("ShowInterstitial");
		}
	}

	void Start () {
		Instance = this;
		InterstitialBanner = GameObject.Find("Banner");
		ShowAdmob();
	}

	void OnTriggerEnter(Collider col)			//если что-то задело коллайдер фнишной ленты
	{											
		if (col.gameObject.tag == "Fire")		//если это AI - прибавляем круг счетчика-проигрыша
		{
			lapsAI++;
		}

		if (col.gameObject.tag == "Player")		//если игрок
		{
			laps++;
			// Later player crossings only raise laps, so the result is decided once.
			if (laps == 1)
	            {
					if(lapsAI >= 1)
	                    {	
							ShowAdmob();						
							NGameMenu.Instance.OnLost();
						}
					else
						{
							PlayerPrefs.SetInt("LevelSave", unlockLevel);
							ShowAdmob();
							NGameMenu.Instance.OnWon();
						}
					
				}
		}
	}
}
