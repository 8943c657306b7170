/*
 * Builds the whole world in the engine stub and wires it into one controller object, then returns
 * that object's Tranformation. Load first resets the engine, stores any given cars in PlayerPrefs
 * and sets gameplay.count to the hero index. It then makes every object through Make, which
 * registers each one in Engine.objects in creation order, so child indexes such as GetChild(3)
 * depend on the order of the Make calls. Start must follow Load, because it only sends Start to
 * the objects that are active once loading is done.
 */
using UnityEngine;
using UnityEngine.UI;

// The scene, built and wired here as the scene file would hold it; the start and the tests load it.
public static class Scene
{
	/// <summary>
	/// Unit length, since 0.6² + 0.8² = 1, and a pure turn about the y axis, so the stub's Inverse,
	/// which only negates x, y and z, really undoes it.
	/// </summary>
	public static readonly Quaternion turned = new Quaternion(0, 0.6f, 0, 0.8f);

	public static Tranformation Load(int hero, int quest, int? car1 = null, int? car2 = null, bool carMission = false, bool lastQuest = false)
	{
		// Resetting comes first because it also empties PlayerPrefs; storing the cars before it
		// would lose them.
		Engine.Reset();
		// With no car given the key stays unset, and PlayerPrefs.GetInt then reads it as 0.
		if (car1 != null)
		{
			PlayerPrefs.SetInt("car1", car1.Value);
		}
		if (car2 != null)
		{
			PlayerPrefs.SetInt("car2", car2.Value);
		}
		// The hero index, 0 to 2, picks which of the three models starts active and which
		// transform the cameras and minimap follow.
		gameplay.count = hero;

		// All four scripts share this object, so script.GetComponent<QuestManager>() finds the
		// quest manager.
		GameObject controller = Make("GameController");
		Tranformation script = controller.AddComponent<Tranformation>();
		dogsactive dogs = controller.AddComponent<dogsactive>();
		QuestManager qm = controller.AddComponent<QuestManager>();
		flying fly = controller.AddComponent<flying>();
		qm.questId = quest;
		qm.carMission = carMission;
		qm.lastQuest = lastQuest;

		dogs.models = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Hero i+1 stands at (i+1, 1, i+1), and only the chosen index is active; for example,
			// hero 1 makes Hero2 active at (2, 1, 2). Each hero gets a hidden "par" child at its
			// own spot.
			dogs.models[i] = Make("Hero" + (i + 1), null, i == hero, i + 1, 1, i + 1);
			Make("par", dogs.models[i].transform, false);
		}
		dogs.germanshepherds = dogs.models[0];
		dogs.spider = dogs.models[1];
		dogs.policecar = dogs.models[2];
		// The shared joystick is shown unless the hero is index 1, which gets the spider joystick;
		// this matches dogsactive.getActiveJoystick.
		dogs.joysticks = Make("Joysticks", null, hero != 1);
		dogs.spider_joystick = Make("SpiderJoystick", null, hero == 1);
		dogs.heroCamera = Make("HeroCamera");
		dogs.heroCamera.AddComponent<VehicleCamera>().target = dogs.models[hero].transform;

		GameObject cfpp = Make("CFPP");
		TouchController touch = cfpp.AddComponent<TouchController>();
		// Six zones, each on its own child object of CFPP and all active at load.
		touch.touchZones = new TouchZone[6];
		for (int i = 0; i < 6; i++)
		{
			touch.touchZones[i] = Make("Zone" + i, cfpp.transform).AddComponent<TouchZone>();
		}
		dogs.cfpp = cfpp;
		qm.CFPP = cfpp;

		// Fly and Walk start visible; every drive, board and bike button starts hidden.
		script.Fly = Button("Fly", true);
		script.Walk = Button("Walk", true);
		script.MainControl = Make("MainControl");
		script.flyingCtrlCanvas = Make("flyingCtrlCanvas").AddComponent<Canvas>();
		qm.runfa = Make("runfa");
		script.btn_laser = Make("btn_laser");
		fly.btn_flyin = Make("btn_flyin");
		script.Drive = Button("Drive", false);
		script.Drive_its = Button("Drive_its", false);
		script.WalkFromDrive = Button("WalkFromDrive", false);
		script.WalkFromDrive_its = Button("WalkFromDrive_its", false);
		script.board_in = Button("board_in", false);
		script.board_out = Button("board_out", false);
		script.bike_in_btn = Button("bike_in_btn", false);
		script.bike_out_btn = Button("bike_out_btn", false);
		fly.btn_flyout = Make("btn_flyout", null, false);
		script.bike_canvas = Make("bike_canvas", null, false).AddComponent<Canvas>();
		script.rccCanvas = Make("rccCanvas", null, false);
		// Both the object and its Canvas start off.
		script.rccCanvas.AddComponent<Canvas>().enabled = false;
		qm.RCCCanvas = script.rccCanvas;
		script.drivingCam = Make("drivingCam", null, false);
		script.drivingCam.AddComponent<VehicleCamera>();
		script.bike_cam = Make("bike_cam", null, false).AddComponent<Camera>();
		qm.minimap = Make("minimap");
		qm.minimap.AddComponent<MapCanvasController>().playerTransform = dogs.models[hero].transform;
		qm.TargetPoint = Make("TargetPoint");
		qm.successTargetPoint = Make("successTargetPoint");

		// Only "Car" gets a Pointer child; "Old Car" has none, and one test relies on that
		// difference.
		GameObject car = Car("Car", 10, 20);
		Make("Pointer", car.transform);
		Car("Old Car", 30, 40);

		string[] colours = { "yellow", "white", "red" };
		string[] names = { "Yellow Taxi", "White Van", "Red Truck" };
		GameObject[] twins = new GameObject[3];
		GameObject[] dummies = new GameObject[3];
		// Three visible vehicles at z 5 with x = -10 - 10i, so the White Van (i = 1) sits at (-20,
		// 0, 5).
		for (int i = 0; i < 3; i++)
		{
			Make(names[i], null, true, -10 - 10 * i, 0, 5).AddComponent<Renderer>();
		}
		for (int i = 0; i < 3; i++)
		{
			// Each coloured twin is parked hidden at (500, -15, 500) with children "0" and "1",
			// and "1" is turned; colours[i] lines up with names[i].
			twins[i] = Make(colours[i] + "_car", null, false, 500, -15, 500);
			Make("0", twins[i].transform);
			Make("1", twins[i].transform).transform.rotation = turned;
		}
		for (int i = 0; i < 3; i++)
		{
			// The dummies stay at the origin, active, with their collider off and gravity off.
			dummies[i] = Make(colours[i] + "dummy");
			dummies[i].AddComponent<BoxCollider>().enabled = false;
			dummies[i].AddComponent<Rigidbody>().useGravity = false;
		}
		script.yellow_car = twins[0];
		script.white_car = twins[1];
		script.red_car = twins[2];
		script.yellowdummy = dummies[0];
		script.whitedummy = dummies[1];
		script.reddummy = dummies[2];

		qm.zone3enemies = Zone("zone3enemies", 40);
		qm.zone6enemies = Zone("zone6enemies", 60);
		qm.zone5enemies = Make("zone5enemies");
		// zone5enemies is at the origin, so the bike lands at (70, 0, 30). Its marker child "0" is
		// made before the parts child "1", and part 5 is tagged "rdeath".
		GameObject bike = Make("Bike", qm.zone5enemies.transform, true, 70, 0, 30);
		bike.transform.rotation = turned;
		bike.AddComponent<Renderer>();
		Make("0", bike.transform).AddComponent<MapMarker>().isActive = true;
		GameObject parts = Make("1", bike.transform);
		for (int i = 0; i < 7; i++)
		{
			Make(i.ToString(), parts.transform);
		}
		parts.transform.GetChild(5).gameObject.tag = "rdeath";

		GameObject death = Make("PlayerDeathModel");
		// Three hidden death models under one parent.
		death.AddComponent<PlayerDeathModel>().models = new[] { Make("Death1", death.transform, false), Make("Death2", death.transform, false), Make("Death3", death.transform, false) };
		Make("trigandshow").AddComponent<trigandshow>();
		return script;
	}

	// Calls Start on every active object, as the engine does once the scene is loaded.
	public static void Start()
	{
		// Walks a copy, so objects made by a Start call are not visited in this pass. Activity is
		// read at visit time, so an object that an earlier Start hides gets no Start.
		foreach (GameObject g in Engine.objects.ToArray())
		{
			if (g.activeSelf)
			{
				g.SendMessage("Start");
			}
		}
	}

	// x, y and z are taken from the parent's position.
	static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		// The constructor adds the object to Engine.objects.
		GameObject g = new GameObject(name);
		// The parent is set before the position, so the setter stores the point relative to the
		// parent. The offset is added in world axes and is not turned by the parent's rotation.
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z) + (parent ? parent.position : new Vector3());
		g.SetActive(active);
		return g;
	}

	static Image Button(string name, bool active)
	{
		return Make(name, null, active).AddComponent<Image>();
	}

	static GameObject Car(string name, float x, float z)
	{
		// The car sits at (x, 0, z) with its controller off and a hidden ArrowObject child; for
		// example, Car is at (10, 0, 20).
		GameObject car = Make(name, null, true, x, 0, z);
		car.AddComponent<RCC_CarControllerV3>().enabled = false;
		car.AddComponent<Rigidbody>();
		car.AddComponent<Renderer>();
		Make("ArrowObject", car.transform, false).AddComponent<arrow>();
		return car;
	}

	// Child 3 is the quest vehicle; child 4 is hidden until it is ridden.
	static GameObject Zone(string name, float x)
	{
		// Five children at the zone's spot. Only child 4 starts hidden, and child 3 is then moved
		// to (x, 0, 10), turned, and given drag 5 and a shown map marker.
		GameObject zone = Make(name);
		for (int i = 0; i < 5; i++)
		{
			Make(i.ToString(), zone.transform, i != 4);
		}
		GameObject vehicle = zone.transform.GetChild(3).gameObject;
		vehicle.transform.position = new Vector3(x, 0, 10);
		vehicle.transform.rotation = turned;
		vehicle.AddComponent<Rigidbody>().drag = 5;
		Make("Marker", vehicle.transform).AddComponent<MapMarker>().isActive = true;
		return zone;
	}
}
