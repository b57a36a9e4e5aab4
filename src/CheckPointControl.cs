/*
 * Runs the player's lap logic: checkpoints triggered in array order arm the Finish trigger, and
 * each armed Finish crossing either counts a lap or, after need_lap laps, ends the race. At the
 * end it pays money by the place read from CheckPosition, records the time in the saved leader
 * table and passes cash and time text to FinishSpriteControl.
 */
using System;
using UnityEngine;

public class CheckPointControl : MonoBehaviour
{
	public Transform[] checkPoints;
	private int next_point;
	public UILabel lab_Lap;
	public int need_lap = 3;
	private int plus_cash = 500;
	public UILabel lab_time;
	public GameObject Finish_sprite;
	private TimeSpan ts;
	private float time;
	private float show_t;
	private int cur_lap;
	private string time_text;
	public static GameObject InterstitialBanner;
	
	private void Start ()
	{
		InterstitialBanner = GameObject.Find("AdmobInterstitialPlugin");
		this.Finish_sprite.SetActive(false);
		// Starting armed makes the first Finish crossing count, so with need_lap 3 crossings one
		// to three raise cur_lap and the fourth ends the race.
		this.next_point = checkPoints.Length - 1;
		this.lab_time.enabled = false;
	}


	private void FixedUpdate ()
	{
		this.lab_Lap.text = Localizator.Instanse.vivod["Lap"] + " : " + cur_lap + "/" + need_lap;
		time += Time.deltaTime;
		ts = TimeSpan.FromSeconds(time);
		// Milliseconds keeps three digits, so 75.25 seconds shows as 01:15:250, and hours are not
		// shown.
		time_text = string.Format("{0:00}:{1:00}:{2:00}", ts.Minutes, ts.Seconds, ts.Milliseconds);
		show_t -= Time.deltaTime;
		if (show_t <= 0)
		{
			lab_time.enabled = false;
		}
	}
	
	private void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Finish" && this.next_point == this.checkPoints.Length - 1)
		{
			// Every counted crossing disarms Finish until the next lap, so one after the race pays nothing.
			next_point = 0;
			if (cur_lap < need_lap)
			{
				cur_lap++;
			} else
			{
				ShowAdmob();
				Time.timeScale = 0.05f;
				this.Finish_sprite.SetActive(true);
				int plcash = PlayerPrefs.GetInt("Money");
				// A place below 1 keeps the previous plus_cash, which is 500 at first.
				if (CheckPosition.Instance.pl_pos == 1)
				{
					plus_cash = 1400;
				}
				if (CheckPosition.Instance.pl_pos == 2)
				{
					plus_cash = 1100;
				}
				if (CheckPosition.Instance.pl_pos == 3)
				{
					plus_cash = 800;
				}
				if (CheckPosition.Instance.pl_pos > 3)
				{
					plus_cash = 500;
				}                            
				plcash = plcash + plus_cash;
				PlayerPrefs.SetInt("Money", plcash);
				FinishSpriteControl.Instance.cash = plus_cash.ToString();
				float[] lt = PlayerPrefsX.GetFloatArray("LeaderTimes");
				// The new time takes the first slower place, and each slower time moves one place down.
				float new_time = this.time;
				// With lt = [50, 60, 70] and a time of 55, the table becomes [50, 55, 60] and 70
				// falls off; it is saved only if some entry was slower.
				for (int i = 0; i < lt.Length; i++)
				{
					if (lt[i] > new_time)
					{
						float slower = lt[i];
						lt[i] = new_time;
						new_time = slower;
						PlayerPrefsX.SetFloatArray("LeaderTimes", lt);
					}
				}
				FinishSpriteControl.Instance.time = time_text;
			}
		}
		// Only entries 0 to length-2 are ever matched, and only in order, so a wrong or repeated
		// checkpoint is ignored and reaching the last index arms Finish.
		if (col.gameObject.tag == "CheckPoint" && col.gameObject.name == this.checkPoints[this.next_point].name && this.next_point != this.checkPoints.Length - 1)
		{
			next_point++;
			ShowTime();
		}
	}
	
	public static void ShowAdmob()
	{
		if (GoogleMobileAdsScript._interstitial != null)
		{
			InterstitialBanner.SendMessageUpwards("ShowInterstitial");
		}
	}

	private void ShowTime ()
	{
		this.show_t = 1.0f;
		this.lab_time.enabled = true;
		lab_time.text = time_text;
	}
}
