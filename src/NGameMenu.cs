/*
 * Turns on the won or lost menu object when asked; Awake keeps the latest instance in Instance.
 */
using UnityEngine;

public class NGameMenu : MonoBehaviour
{
	public static NGameMenu Instance;
	public GameObject WonMenu;
	public GameObject LostMenu;

	private void Awake ()
	{
		Instance = this;
	}

	public void OnWon ()
	{
		this.WonMenu.SetActive(true);
	}

	public void OnLost ()
	{
		this.LostMenu.SetActive(true);
	}
}
