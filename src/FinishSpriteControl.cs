/*
 * Shows the localized finish screen, refreshing every label each frame, with cash and time strings
 * that CheckPointControl sets at race end. Its buttons load scenes 0, 1 or 2.
 */
using System;
using UnityEngine;

public class FinishSpriteControl : MonoBehaviour
{
	public static FinishSpriteControl Instance;
	public UILabel lab_Finish;
	public UILabel lab_Cash;
	public UILabel lab_Time;
	public UILabel lab_value_cash;
	public UILabel lab_value_time;
	public UILabel lab_Menu;
	public UILabel lab_Shop;
	public UILabel lab_Restart;
	public String cash;
	public String time;
	
	private void Start ()
	{
		// CheckPointControl writes cash and time through Instance, so it can reach this panel only
		// after Start has run.
		Instance = this;
	}

	private void Update ()
	{
		this.lab_Finish.text = Localizator.Instanse.vivod["Finish"];
		this.lab_Cash.text = Localizator.Instanse.vivod["Cash"];
		this.lab_Time.text = Localizator.Instanse.vivod["Finish_time"];
		this.lab_Menu.text = Localizator.Instanse.vivod["Menu"];
		this.lab_Shop.text = Localizator.Instanse.vivod["Shop"];
		this.lab_Restart.text = Localizator.Instanse.vivod["Restart"];
		this.lab_value_cash.text = cash;
		this.lab_value_time.text = time;
	}
	
	public void But_Menu_Click ()
	{
		// Scenes are loaded by build index.
		Application.LoadLevel(0);
	}
	
	public void But_Shop_Click ()
	{
		Application.LoadLevel(1);
	}
	
	public void But_Restart_Click ()
	{
		Application.LoadLevel(2);
	}
}
