/*
 * Each frame, shows Cam1 while "LevelSave" is missing or 0, and switches to Cam2 once it reaches
 * 1; Start hides both first.
 */
using UnityEngine;

public class UnlockLevel : MonoBehaviour {

	public GameObject Level1;     
	public GameObject Level2; 
	
	public GameObject Cam1;     
	public GameObject Cam2; 

	void Start () {
		Cam1.SetActive (false); 
		Cam2.SetActive (false); 
	}
	
	void vybor()
	{
		
	}
	
	void Update () {
		
		if (PlayerPrefs.GetInt("LevelSave") >= 0)
		{
		Cam1.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt("LevelSave") >= 1)
		{
			Cam2.SetActive (true);
			Cam1.SetActive (false);
		}
	}
}
