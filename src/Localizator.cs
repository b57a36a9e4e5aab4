using System.Collections.Generic;
using UnityEngine;

public class Localizator : MonoBehaviour
{
	public static Localizator Instanse;
	// The display text of each key that the scripts read, in English.
	public Dictionary<string, string> vivod = new Dictionary<string, string>
	{
		{ "Lap", "Lap" },
		{ "Position", "Position" },
		{ "Finish", "Finish" },
		{ "Cash", "Cash" },
		{ "Finish_time", "Time" },
		{ "Menu", "Menu" },
		{ "Shop", "Shop" },
		{ "Restart", "Restart" }
	};

	private void Awake ()
	{
		Instanse = this;
	}
}
