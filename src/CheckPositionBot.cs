/*
 * Counts a bot's waypoints for CheckPosition and puts the bot back at its last counted waypoint
 * after three seconds off the road. Waypoints count only in order, each once per lap, and only
 * after the bot has crossed Finish. CheckWayPoint is never reset, so it grows over the whole race.
 */
using UnityEngine;

public class CheckPositionBot : MonoBehaviour
{
	public Transform WaypointsHead;
	public int max_ind_way;
	private Transform[] wayPositions;
	private bool[] flags;
	private Transform _tform;
	private Ray ray;
	private RaycastHit hit;
	private Transform poslPos;
	public int CheckWayPoint;
	private int CheckWP;
	private float time_OffRoad;
	private SmartAICar2_3 CarControl;
	private float time_Zastral;
	private bool inRoad = true;

	private void Start ()
	{
		this.wayPositions = new Transform[max_ind_way];
		this.flags = new bool[max_ind_way];
		for (int i = 1; i <= max_ind_way; i++)
		{
			// Children must be named WayPoint1 up to WayPoint{max_ind_way}, each stored at the
			// index one lower.
			this.wayPositions[i-1] = this.WaypointsHead.FindChild("WayPoint" + i);
			this.flags[i-1] = false;

		}
		this._tform = transform; 
		this.poslPos = this._tform;
		CarControl = GetComponent<SmartAICar2_3>();
	}

	
	
	private void FixedUpdate()
	{
		ray = new Ray(_tform.position, -_tform.up);
		if (Physics.Raycast(ray, out hit, 1f))
		{
			if (hit.transform.name == "Road")
			{
				inRoad = true;
			} else
			{
				inRoad = false;
			}
		}

		if (!inRoad)
		{
			time_OffRoad += Time.deltaTime;
		} else
		{
			time_OffRoad = 0.0f;
		}

		if (time_OffRoad >= 3.0f || time_Zastral >= 3.0f)
		{
			ReturnToRoad();
		}
	}
	
	private void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Finish")
		{
			for (int i = 0; i < flags.Length; i++)
			{
				this.flags[i] = true;
			}
			this.CheckWP = 0;
		}
		if (col.gameObject.tag == "wayPoint")
		{
			int ind = 0;
			for (int i = 0; i < this.wayPositions.Length; i++)
			{
				// A name with no match leaves ind at 0.
				if (wayPositions[i].name == col.transform.name)
				{
					ind = i;
				}
			}
			if (this.flags[ind] && ind == this.CheckWP)
			{
				this.flags[ind] = false;
				this.CheckWayPoint += 1;
				this.CheckWP += 1;
				// The last counted waypoint becomes the respawn pose; before any waypoint counts,
				// it is the bot's own transform.
				this.poslPos = col.transform;
			}
		}
	}
	
	private void ReturnToRoad()
	{
		this.rigidbody.velocity = Vector3.zero;
		this._tform.position = this.poslPos.position;
		this._tform.rotation = this.poslPos.rotation;
		this.time_OffRoad = 0.0f;
	}
}
