/*
 * Ranks the player against the bots in each physics step by counted waypoints and writes the place
 * to lab_Position. CheckPointControl reads pl_pos for the prize, and Instance is set only once
 * Start runs.
 */
using UnityEngine;
using System.Linq;

public class CheckPosition : MonoBehaviour
{
	public static CheckPosition Instance;
	public UILabel lab_Position;
	public GameObject[] botCars;
	private int[] bots_values;
	private int pl_value;
	private GameObject[] plCars;
	private GameObject playerCar;
	public int pl_pos = 6;
	
	private void Start ()
	{
		this.plCars = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < plCars.Length; i++)
		{
			if (plCars[i].activeSelf)
			{
				playerCar = plCars[i];
			}
		}


		this.bots_values = new int[this.botCars.Length];
		Instance = this;
	}

	private void FixedUpdate ()
	{
		for (int i = 0; i < this.botCars.Length; i++)
		{
			this.bots_values[i] = this.botCars[i].GetComponent<CheckPositionBot>().CheckWayPoint;
		}
		
		pl_value = playerCar.GetComponent<PositionControl>().CheckWayPoint;
		System.Array.Sort(this.bots_values);
		System.Array.Reverse(this.bots_values);
		// Ties count as behind, so bots [5, 4, 4, 2, 1] with a player at 4 give place 4.
		for (int i = 0; i < this.botCars.Length; i++)
		{
			if (pl_value > this.bots_values[i])
			{
				this.pl_pos = i + 1;
				break;
			}
		}
		// When no bot has fewer waypoints, the player is last, place 6.
		if (this.bots_values.Min() >= pl_value)
		{
			this.pl_pos = 6;
		}
		this.lab_Position.text = Localizator.Instanse.vivod["Position"] +  " : " + this.pl_pos + "/6";

	}
}
