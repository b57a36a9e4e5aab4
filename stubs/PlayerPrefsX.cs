// Stand-in for the PlayerPrefsX helper (outside code): a float array kept in PlayerPrefs as
// comma-separated text.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	/// <summary>A missing key gives an empty array.</summary>
	public static float[] GetFloatArray (string key)
	{
		var text = PlayerPrefs.GetString(key);
		return text == "" ? new float[0] : text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
	}

	public static void SetFloatArray (string key, float[] value)
	{
		PlayerPrefs.SetString(key, string.Join(",", value.Select(v => v.ToString(CultureInfo.InvariantCulture))));
	}
}
