using UnityEngine;

public class Shooter : MonoBehaviour {
	
	public GameObject Car1;
	public GameObject Car2;
	public int whatcar;
	
	void Start () {

		// A missing key reads as 0, so Car1 spawns. From level 1, Car2 spawns in its place.
		if (PlayerPrefs.GetInt("LevelSave") == 0)
			{
				Instantiate (Car1, transform.position, Car1.transform.rotation);
			}
		
		if (PlayerPrefs.GetInt("LevelSave") >= 1)
			{
				Instantiate (Car2, transform.position, Car2.transform.rotation);
			}

	  
	}
}
