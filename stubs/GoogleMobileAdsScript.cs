// Stand-in for the mobile ads script (ad service, not rebuilt): no ad is fetched or shown; an
// interstitial counts as loaded once the script starts, and showing one prints a line.
using System;
using UnityEngine;

public class GoogleMobileAdsScript : MonoBehaviour
{
	/// <summary>A placeholder for the loaded interstitial; null while none is loaded.</summary>
	public static object _interstitial;

	private void Start ()
	{
		_interstitial = new object();
	}

	public void ShowInterstitial ()
	{
		Console.WriteLine("interstitial shown");
	}
}
