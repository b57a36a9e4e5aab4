// The engine's part, which Unity plays in the game: builds the race, duel and menu scenes in code,
// runs their frames and takes one typed command a line (README.md lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	// Build order, as FinishSpriteControl gives it.
	static readonly string[] levels = { "menu", "shop", "race" };
	/// <summary>
	/// Objects whose on/off state Show prints, together with every "(Clone)", even while they or a
	/// parent are inactive.
	/// </summary>
	static readonly string[] switched = { "Finish_sprite", "lab_Shod", "finish", "WonMenu", "LostMenu", "Cam1", "Cam2" };
	/// <summary>
	/// Objects taken out of GameObject.scene, so no frame, Named or Find reaches them, yet Wire
	/// still assigns them to fields by name.
	/// </summary>
	static readonly List<GameObject> prefabs = new List<GameObject>();
	/// <summary>
	/// Objects that have already had Awake and Start; emptied on each load so the new scene's
	/// objects are woken.
	/// </summary>
	static readonly HashSet<GameObject> started = new HashSet<GameObject>();
	static string level = "none";

	/// <summary>
	/// Any exception, such as an index error from a missing argument, is printed as one error line,
	/// so a bad line never ends the reading loop.
	/// </summary>
	public static void Do (string line)
	{
		// Empty entries are dropped, so doubled spaces add no blank argument, and a blank line
		// gives an empty array that matches case "".
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (a.Length == 0 ? "" : a[0])
			{
				case "": break;
				case "load": Load(a[1]); break;
				case "enter": Enter(Named(a[1]), Named(a[2])); break;
				// The object lands one unit above the target's centre: Grass at (100, 0, 0) gives
				// (100, 1, 0).
				case "move": Named(a[1]).transform.position = Named(a[2]).transform.position + Vector3.up; break;
				case "wait":
					// Seconds become 0.02 s frames, rounded: wait 1.5 runs 75 frames and wait 3.1
					// runs 155; zero or a negative value runs none.
					for (int n = (int)Math.Round(float.Parse(a[1], CultureInfo.InvariantCulture) / 0.02f); n > 0; n--) Step();
					break;
				// The key counts as down for this one frame only, because Step clears it.
				case "key": Input.down = Enum.Parse<KeyCode>(a[1]); Step(); break;
				case "click": Click(a[1]); break;
				case "set": Set(a[1], a[2]); break;
				case "show": Show(); break;
				default: throw new ArgumentException("unknown command " + a[0]);
			}
		}
		catch (Exception e)
		{
			// SendMessage calls scripts by reflection, which wraps their exceptions, so the inner
			// message is the script's own.
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
	}

	/// <summary>
	/// Only active objects count; among several with the name, the first in scene order wins.
	/// </summary>
	static GameObject Named (string name) =>
		GameObject.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name) ?? throw new ArgumentException("no active object " + name);

	static void Load (string name)
	{
		// The builder is chosen before anything is cleared, so an unknown name leaves the current
		// scene as it was; "shop" builds nothing.
		Action build = name switch { "race" => Race, "duel" => Duel, "menu" => Menu, "shop" => () => { }, _ => throw new ArgumentException("unknown scene " + name) };
		GameObject.scene.Clear();
		prefabs.Clear();
		started.Clear();
		build();
		// Wiring runs only once the whole scene is built, so a field can refer to an object made
		// after its script.
		foreach (var script in GameObject.scene.Concat(prefabs).SelectMany(g => g.components).OfType<MonoBehaviour>()) Wire(script);
		level = name;
		// Awake and Start run at load, not on the first frame.
		Wake();
	}

	/// <summary>Fills each empty public field that holds a GameObject or a component with the object named after it.</summary>
	static void Wire (MonoBehaviour script)
	{
		// A field is matched by name against the scene, then the prefabs, inactive objects
		// included. A field set in code, or any value type, which boxes to non-null, is left
		// alone. A component field gets the first component of its type on that object, or null.
		foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			var g = GameObject.scene.Concat(prefabs).FirstOrDefault(o => o.name == f.Name);
			if (g == null || f.GetValue(script) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(script, g);
			else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(script, g.components.FirstOrDefault(f.FieldType.IsInstanceOfType));
		}
	}

	/// <summary>Awake, then Start, on each active object that has not had them.</summary>
	static void Wake ()
	{
		// HashSet.Add is true only the first time, so the filter both picks and records new
		// objects; ToList finishes that before any Awake, so objects made during Awake wait for
		// the next Wake.
		var fresh = Live().Where(started.Add).ToList();
		foreach (var g in fresh) g.SendMessage("Awake");
		foreach (var g in fresh) g.SendMessage("Start");
	}

	/// <summary>
	/// A snapshot list, so scripts may add or remove objects while it is looped over.
	/// </summary>
	static List<GameObject> Live () => GameObject.scene.Where(g => g.activeInHierarchy).ToList();

	/// <summary>
	/// One fixed frame: at timeScale 0.05, deltaTime is 0.001. Objects created last frame are
	/// woken, then FixedUpdate runs on all, then Update on a freshly taken list, so an object
	/// turned off in FixedUpdate gets no Update.
	/// </summary>
	static void Step ()
	{
		Time.deltaTime = 0.02f * Time.timeScale;
		Wake();
		foreach (var g in Live()) g.SendMessage("FixedUpdate");
		foreach (var g in Live()) g.SendMessage("Update");
		Input.down = null;
		// A requested load happens only at the end of the frame.
		LoadAsked();
	}

	static void LoadAsked ()
	{
		if (Application.levelToLoad is int n)
		{
			// Cleared before loading, so a request made by the new scene's Awake or Start is kept
			// for the next frame.
			Application.levelToLoad = null;
			// Index 0 is menu, 1 shop, 2 race; any other index throws, and Do prints it.
			Load(levels[n]);
			Console.WriteLine("loaded level " + n + ": " + levels[n]);
		}
	}

	/// <summary>Stands in for driving into a trigger: both sides get OnTriggerEnter.</summary>
	static void Enter (GameObject car, GameObject trigger)
	{
		// The car is moved first, so handlers see it on the trigger. Each side gets the other's
		// Collider, the car before the trigger.
		car.transform.position = trigger.transform.position;
		car.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
		trigger.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
	}

	static void Click (string button)
	{
		if (!new[] { "Menu", "Shop", "Restart" }.Contains(button)) throw new ArgumentException("no button " + button);
		// The buttons lie on the finish screen.
		Named("Finish_sprite");
		// Button "Menu" calls But_Menu_Click; the load it asks for happens at once, with no frame.
		Named("FinishSpriteControl").SendMessage("But_" + button + "_Click");
		LoadAsked();
	}

	static void Set (string key, string value)
	{
		// LeaderTimes takes comma-separated invariant floats such as "0.5,2,3"; any other key
		// needs an int.
		if (key == "LeaderTimes") PlayerPrefsX.SetFloatArray(key, value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray());
		else PlayerPrefs.SetInt(key, int.Parse(value));
	}

	static void Show ()
	{
		// Each output line is "name: value", the form the tests parse. Label text shows only for
		// an active object with an enabled label; on/off uses activeSelf; every object with a
		// Rigidbody prints its position.
		foreach (var g in GameObject.scene)
		{
			if (g.activeInHierarchy)
				foreach (var label in g.components.OfType<UILabel>().Where(l => l.enabled)) Console.WriteLine(g.name + ": " + label.text);
			if (switched.Contains(g.name) || g.name.EndsWith("(Clone)")) Console.WriteLine(g.name + ": " + (g.activeSelf ? "on" : "off"));
			if (g.GetComponent<Rigidbody>() != null) Console.WriteLine(g.name + " at: " + g.transform.position);
		}
		Console.WriteLine("Money: " + PlayerPrefs.GetInt("Money"));
		Console.WriteLine("LevelSave: " + PlayerPrefs.GetInt("LevelSave"));
		Console.WriteLine("LeaderTimes: " + PlayerPrefs.GetString("LeaderTimes"));
		Console.WriteLine("timeScale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
		Console.WriteLine("level: " + level);
	}

	static GameObject Obj (string name, Vector3 at = default, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = at;
		return g;
	}

	static GameObject Body (string name, Vector3 at, string tag = "Untagged")
	{
		var g = Obj(name, at, tag);
		g.AddComponent<Collider>();
		return g;
	}

	static GameObject Car (string name, Vector3 at, string tag = "Untagged")
	{
		var g = Body(name, at, tag);
		g.AddComponent<Rigidbody>();
		return g;
	}

	/// <summary>The road runs x -50..50, the grass beside it 50..150; their tops are at 0.5, the cars at 1.</summary>
	static void Race ()
	{
		Body("Road", Vector3.zero).GetComponent<Collider>().size = new Vector3(100, 1, 100);
		Body("Grass", new Vector3(100, 0, 0)).GetComponent<Collider>().size = new Vector3(100, 1, 100);
		Obj("Localizator").AddComponent<Localizator>();
		var banner = Obj("AdmobInterstitialPlugin");
		banner.AddComponent<GoogleMobileAdsScript>();
		Body("Finish", new Vector3(0, 1, -40), "Finish");
		var head = Obj("WaypointsHead");
		var checkPoints = new Transform[4];
		for (int i = 1; i <= 4; i++)
		{
			checkPoints[i - 1] = Body("CheckPoint" + i, new Vector3(10 * i, 1, -30), "CheckPoint").transform;
			Body("WayPoint" + i, new Vector3(10 * i, 1, -20), "wayPoint").transform.parent = head.transform;
		}
		foreach (var name in new[] { "lab_Lap", "lab_time", "lab_Position" }) Obj(name).AddComponent<UILabel>();
		Obj("lab_Shod");
		var sprite = Obj("Finish_sprite");
		// One label per UILabel field, named after it so Wire fills the field, and parented to
		// Finish_sprite so it is active only while the sprite is.
		foreach (var f in typeof(FinishSpriteControl).GetFields().Where(f => f.FieldType == typeof(UILabel)))
			Obj(f.Name).AddComponent<UILabel>().transform.parent = sprite.transform;
		Obj("FinishSpriteControl").AddComponent<FinishSpriteControl>();

		var player = Car("Player", new Vector3(0, 1, 40), "Player");
		player.AddComponent<CarControllerV2>();
		var position = player.AddComponent<PositionControl>();
		// Equal to the four waypoints built above.
		position.max_ind_way = 4;
		// Set here, so Wire leaves it alone.
		position.InterstitialBannerPrefab = banner;
		player.AddComponent<CheckPointControl>().checkPoints = checkPoints;
		var bots = new GameObject[5];
		for (int i = 1; i <= 5; i++)
		{
			bots[i - 1] = Car("Bot" + i, new Vector3(8 * i, 1, 40));
			bots[i - 1].AddComponent<SmartAICar2_3>();
			bots[i - 1].AddComponent<CheckPositionBot>().max_ind_way = 4;
		}
		Obj("CheckPosition").AddComponent<CheckPosition>().botCars = bots;
	}

	static void Duel ()
	{
		Obj("Banner").AddComponent<GoogleMobileAdsScript>();
		foreach (var name in new[] { "Car1", "Car2" })
		{
			var car = Car(name, Vector3.zero, "Player");
			GameObject.scene.Remove(car);
			// Both cars leave the scene and are kept only as prefabs.
			prefabs.Add(car);
		}
		Obj("SpawnPoint", new Vector3(0, 1, 0)).AddComponent<Shooter>();
		Car("AICar", new Vector3(5, 1, 0), "Fire");
		var line = Body("FinishLine", new Vector3(0, 1, 50));
		line.AddComponent<Score>().unlockLevel = 1;
		line.AddComponent<finishEn>();
		Obj("finish", new Vector3(0, 3, 50));
		Obj("NGameMenu").AddComponent<NGameMenu>();
		// Wire does not check activity, so the menu fields still receive these inactive objects.
		Obj("WonMenu").SetActive(false);
		Obj("LostMenu").SetActive(false);
	}

	static void Menu ()
	{
		Obj("UnlockLevel").AddComponent<UnlockLevel>();
		foreach (var name in new[] { "Level1", "Level2", "Cam1", "Cam2" }) Obj(name);
	}
}
