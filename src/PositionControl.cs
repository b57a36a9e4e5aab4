using UnityEngine;

public class PositionControl : MonoBehaviour {

	public GameObject InterstitialBannerPrefab;
	GameObject InterstitialBanner;

	public Transform WaypointsHead;
	public int max_ind_way;

	private Transform[] wayPositions;		//массив точек возможных перемещений
	private bool[] flags;					//флаги для того, чтобы пропустить точку, через которую уже прошли

	private Transform _tform;				//транс машины

	private Ray ray;						//рэй, который проверяем ниже
	private RaycastHit hit;

	private bool inRoad = true;				//проверяет, на дороге ли машина
	private Transform poslPos;				//трансформ последней пройденной точки

	public int CheckWayPoint;				//количество пройденных точек (на UI)
	private int CheckWP;

	private float time_OffRoad;				//время, проведенное вне дороги с момента последнего выхода
	private float time_Zastral;				//машина застряла, возвращаемся

	public GameObject lab_Shod;				//надпись "шорт-кат, возвращаемся"
	CarControllerV2 CarControl;				//контроллер машины

	void Start () {
		InterstitialBanner = Instantiate(InterstitialBannerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		
		// Waypoints are looked up by the names WayPoint1..WayPoint{max_ind_way}, so slot i holds
		// WayPoint{i+1}.
		wayPositions = new Transform[max_ind_way];
		flags = new bool[max_ind_way];		
		for (int i = 1; i <= max_ind_way; i++)
		{
			wayPositions[i-1] = WaypointsHead.FindChild("WayPoint"+i);
			// Flags start false, so no waypoint counts until the car first crosses the Finish
			// trigger, which arms all of them.
			flags[i-1] = false;
		}


		_tform = transform;
		// Until a waypoint is passed, ReturnToRoad puts the car back where it already is and only
		// stops it.
		poslPos = _tform;				//говорим начальную последнюю точку - свою. Будем менять при касании с точкой

		CarControl = GetComponent<CarControllerV2>();
	}

	void FixedUpdate()
	{
		if (Application.isEditor)
		{
			Debug.DrawRay(_tform.position, _tform.up * (-2), Color.green);
		}
		
		ray = new Ray(_tform.position, -_tform.up);		//задаем луч от трансформа машины в обратную строну ее Вверха
														//проверяем, что под машиной. Если дорожный коллайдер - все путем. Нет - увеличиваем время, проведенное вне дороги
		if (Physics.Raycast(ray, out hit, 2.0f))	
		{
			// The ground object must be named exactly "Road".
			if (hit.transform.name == "Road")
			{
				inRoad = true;
			}
			else 
			{
				inRoad = false;
			}
		}
		
		
		if (inRoad == false)				//включаем надпись для игрока в зависимости от нахождения рэйкаста на дороге или нет
		{
			time_OffRoad += Time.deltaTime;	//если вне дороги, каждый кадр увеличиваем время нахождения вне дороги
			lab_Shod.SetActive(true);
		} 
		else 
		{
			time_OffRoad=0;					//если на дороге - обнуляем время
			lab_Shod.SetActive(false);
		}


		if (time_OffRoad>=3.0f || time_Zastral >= 3.0f)		//в случае, если время, проведенное вне дороги больше 3 секунд,
		{													//или машина застряла на препятсвии - возвращаемся
			ReturnToRoad();
		}
	}

	void Update()
	{
		// R triggers the same reset by hand.
		if (Input.GetKeyDown(KeyCode.R))
		{
			ReturnToRoad();
			
		}

	}

	void OnTriggerEnter(Collider col)						//если что-то тригернулось
	{													
		if (col.gameObject.tag == "Finish")					//если финиш - сброс количества пройденных точек
		{
			for(int i = 0; i < flags.Length; i++)
			{
				flags[i] = true;
			}
			// Finish re-arms every point and expects WayPoint1 next. CheckWayPoint is not reset,
			// so the UI total keeps growing across laps.
			CheckWP=0;
		}


		if (col.gameObject.tag == "wayPoint")						//если точка - проверяем всю массу точек на признак равенств :D
		{
			// A name not found in wayPositions leaves num at 0, so it is checked as the first
			// point.
			int num = 0;
			for (int i =0; i < wayPositions.Length; i++)
			{
				if (wayPositions[i].name == col.transform.name)
				{
					num = i;									//запихиваем НОМЕР ТОЧКИ в переменную нам
				}
			}
			
			// Points count only in order: the one touched must be the next expected index and
			// still armed.
			if (flags[num] == true && num == CheckWP)											//если номер точки соответствует ТОЙ, которую проезжаем на данный момент
			{														//и эта точка еще не проехана (flags == true)
				flags[num] = false;									//ставим проеханность точки
				CheckWayPoint++;									//увеличиваем счетчик пройденных точек (для UI)
				CheckWP++;
				poslPos = col.transform;									//запихиваем текущий (последний) трансформ тригернувшейся точки
			}
		}
	}


	void ReturnToRoad()						//возвращение назад к дороге
	{	

		Destroy(InterstitialBanner);
		
		
		rigidbody.velocity = Vector3.zero;					//скорость нулевая
		_tform.position = poslPos.position;					//сетаем позицию из последней пройденной точки
		_tform.rotation = poslPos.rotation;					//и поворот

		// Resetting the timer gives another 3 seconds off road before the next automatic return.
		time_OffRoad = 0;									//обнуляем таймер выезда из дороги

		InterstitialBanner = Instantiate(InterstitialBannerPrefab, Vector3.zero, Quaternion.identity) as GameObject;

	}
}
