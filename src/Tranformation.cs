/*
 * Switches the player between walking and riding cars, a bike or zone vehicles, toggling
 * joysticks, cameras, canvases, buttons and the minimap target as each mode starts and ends. A
 * show method first stores the nearby vehicle or bike and reveals its enter button. An enter
 * method (sitInVehicle, setin_its_vehicle, sit_in_bike or sitIn) then hides the walker and hands
 * control to the vehicle. A matching exit method (getOutOfVehicle, getOutOfVehicle_its, bikeout or
 * sitout) brings the walker back beside it. The shared fields vehicle, bike, dynamic_car, arrow
 * and dummy_obj carry state between these calls, and quest ids 2, 4 and 5 pick zone objects by
 * child index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class Tranformation : MonoBehaviour
{
	/// <summary>
	/// Shown again by getOutOfVehicle, getOutOfVehicle_its and bikeout; no method here hides it.
	/// </summary>
	public GameObject btn_laser;
	public Canvas bike_canvas;
	public GameObject dummy_obj;
	public GameObject bike_prefeb;
	public GameObject bike_dummy;
	public Camera bike_cam;
	public GameObject in_colliders;
	public GameObject out_colliders;
	/// <summary>
	/// Found once in Start. sit_in_bike and bikeout index its models by gameplay.count during quest
	/// 4.
	/// </summary>
	PlayerDeathModel deathmodel;
	public Image board_in;
	public Image board_out;
	public Image bike_in_btn;
	public Image bike_out_btn;
	public GameObject board;
	/// <summary>
	/// Cleared in Start and in watr_b_out; nothing in this class sets it true.
	/// </summary>
	public bool board_status;
	/// <summary>
	/// Drive and Drive_its are enter buttons shown by showDriveButton and showDriveButton_its.
	/// WalkFromDrive and WalkFromDrive_its are exit buttons shown by sitInVehicle and
	/// setin_its_vehicle.
	/// </summary>
	public Image Fly, Walk, Drive, Drive_its, WalkFromDrive, WalkFromDrive_its;
	public Canvas flyingCtrlCanvas;
	public GameObject yellowpref, whitepref, redpref;
	[Space]
	public GameObject yellow_car;
	[Space]
	public GameObject white_car;
	[Space]
	public GameObject red_car;
	/// <summary>
	/// Prefabs getOutOfVehicle_its instantiates where the driven car stood; dummyoff or laseron
	/// later destroys the copy held in dummy_obj.
	/// </summary>
	public GameObject yellowdummy, whitedummy, reddummy;

	public bool flying;

	public GameObject MainControl, rccCanvas, drivingCam;

	/// <summary>
	/// successCam indexes this array by gameplay.count and expects a child named "CamRot" at that
	/// index.
	/// </summary>
	public GameObject[] flyingRobo;
	public GameObject[] Cameras;

	/// <summary>
	/// Looked up once in Start on the player active at that moment. Later player switches do not
	/// refresh it.
	/// </summary>
	GameObject particle;
	/// <summary>
	/// vehicle is the last object passed to showDriveButton or showDriveButton_its. arrow is found
	/// in sitInVehicle and hidden by the exit methods.
	/// </summary>
	GameObject vehicle, arrow;
	/// <summary>
	/// True while any vehicle mode is active; each enter method sets it and each exit method clears
	/// it.
	/// </summary>
	public bool driving;

	//for bike
	GameObject bike;
	GameObject dynamic_bike;
	/// <summary>
	/// Set by drive_coloured_car to one of yellow_car, white_car or red_car, and read by
	/// getOutOfVehicle_its.
	/// </summary>
	GameObject dynamic_car;

	public bool on_board_touch_status;
	public bool its_car;
	public int abc;
	public int abc1;
	public bool swim;
	QuestManager qms;
	public int questId;
	trigandshow triggerandshow;
	/// <summary>
	/// Set by sitIn and cleared by sitout.
	/// </summary>
	public bool sitinbool;
	MapMarker marker;

	/// <summary>
	/// qms must be found before getQuestID is called, and the quest manager must exist in the scene
	/// or that call throws. PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install
	/// stores 0 in abc and abc1.
	/// </summary>
	void Start()
	{
		deathmodel = FindObjectOfType(typeof(PlayerDeathModel)) as PlayerDeathModel;
		abc = PlayerPrefs.GetInt("car1");
		abc1 = PlayerPrefs.GetInt("car2");
		qms = FindObjectOfType(typeof(QuestManager)) as QuestManager;
		triggerandshow = FindObjectOfType(typeof(trigandshow)) as trigandshow;

		swim = false;
		its_car = false;
		on_board_touch_status = false;
		board_status = false;
		// Transform.Find returns null when the active player has no child named "par", and reading
		// gameObject from that null then throws.
		particle = GetComponent<dogsactive>().getActivePlayer().transform.Find("par").gameObject;
		Walk.gameObject.SetActive(false);
		flyingCtrlCanvas.gameObject.SetActive(false);

		// questId is cached once here. The handlers read qms.questId live, as the quest can change
		// after the start.
		questId = qms.getQuestID();
		playmodeplayeridcheck();
	}

	void Update()
	{
	}

	/// <summary>
	/// Needs vehicle set by showDriveButton. Enabling the RCC controller and clearing every
	/// Rigidbody constraint lets the car move once the walker, joystick and camera are off.
	/// </summary>
	public void sitInVehicle()
	{
		GetComponent<dogsactive>().getActivePlayer().SetActive(false);
		GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
		GetComponent<dogsactive>().getActiveCamera().SetActive(false);
		WalkFromDrive.gameObject.SetActive(true);
		WalkFromDrive_its.gameObject.SetActive(false);
		Drive.gameObject.SetActive(false);

		rccCanvas.gameObject.SetActive(true);
		vehicle.GetComponent<RCC_CarControllerV3>().enabled = true;
		vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		// A missing "Pointer" child makes Find return null and throws here. The catch prints the
		// exception so the rest of the entry still runs.
		try
		{
			vehicle.transform.Find("Pointer").gameObject.SetActive(false);
		}
		catch (System.Exception e)
		{
			print(e);
		}
		// arrow is looked up only when this is not the last quest; otherwise it keeps whatever an
		// earlier entry stored, which the carMission check below then uses.
		if (!GetComponent<QuestManager>().lastQuest)
		{

			arrow = vehicle.transform.Find("ArrowObject").gameObject;

			if (GetComponent<QuestManager>().TargetPoint && arrow)
			{
				arrow.gameObject.SetActive(true);
				arrow.GetComponent<arrow>().target = GetComponent<QuestManager>().TargetPoint.transform;
			}
		}
		// The arrow is first pointed at TargetPoint above. Then changeArrowDelay retargets it to
		// successTargetPoint after 0.5 s, so on a car mission that later target wins.
		if (GetComponent<QuestManager>().carMission && arrow)
		{
			print("change car arrow");
			arrow.gameObject.SetActive(true);
			StartCoroutine(changeArrowDelay(GetComponent<QuestManager>().successTargetPoint.transform));
		}
		Walk.gameObject.SetActive(false);
		Fly.gameObject.SetActive(false);

		// The driving camera follows the same vehicle whose controller was just enabled.
		drivingCam.GetComponent<VehicleCamera>().target = vehicle.transform;
		drivingCam.gameObject.SetActive(true);

		MainControl.SetActive(false);

		driving = true;
	}

	/// <summary>
	/// Enters a quest vehicle instead of a stored one. It enables the rccCanvas Canvas component
	/// rather than its GameObject, which is the same switch sitout turns off.
	/// </summary>
	public void sitIn()
	{
		GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
		GetComponent<dogsactive>().getActivePlayer().SetActive(false);
		GetComponent<dogsactive>().getActiveCamera().SetActive(false);
		rccCanvas.GetComponent<Canvas>().enabled = true;
		GetComponent<flying>().btn_flyin.gameObject.SetActive(false);
		GetComponent<flying>().btn_flyout.gameObject.SetActive(false);
		GetComponent<QuestManager>().runfa.gameObject.SetActive(false);
		drivingCam.gameObject.SetActive(true);
		board_out.gameObject.SetActive(true);
		board_in.gameObject.SetActive(false);
		Walk.gameObject.SetActive(false);
		Fly.gameObject.SetActive(false);

		// In quest 2, child 3 of zone3enemies is the ridden object. Its drag drops from the 5 that
		// sitout restores to 0.05, child 1 is hidden and child 4 shown. The minimap, marker and
		// camera then switch to child 3.
		if (qms.questId == 2)
		{
			qms.zone3enemies.gameObject.transform.GetChild(3).GetComponent<Rigidbody>().drag = 0.05f;
			qms.zone3enemies.gameObject.transform.GetChild(1).gameObject.SetActive(false);
			qms.zone3enemies.gameObject.transform.GetChild(4).gameObject.SetActive(true);
			qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<QuestManager>().zone3enemies.transform.GetChild(3).transform;
			qms.zone3enemies.gameObject.transform.GetChild(3).GetComponentInChildren<MapMarker>().isActive = false;
			drivingCam.GetComponent<VehicleCamera>().target = qms.zone3enemies.gameObject.transform.GetChild(3).transform;
		}

        // Quest 5 repeats the quest 2 steps on zone6enemies, with the same child indices 1, 3 and
        // 4.
        if (qms.questId == 5)
        {
            qms.zone6enemies.gameObject.transform.GetChild(3).GetComponent<Rigidbody>().drag = 0.05f;
            qms.zone6enemies.gameObject.transform.GetChild(1).gameObject.SetActive(false);
            qms.zone6enemies.gameObject.transform.GetChild(4).gameObject.SetActive(true);
            qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<QuestManager>().zone6enemies.transform.GetChild(3).transform;
            qms.zone6enemies.gameObject.transform.GetChild(3).GetComponentInChildren<MapMarker>().isActive = false;
            drivingCam.GetComponent<VehicleCamera>().target = qms.zone6enemies.gameObject.transform.GetChild(3).transform;
        }

		driving = true;
		sitinbool = true;
	}

	/// <summary>
	/// Undoes sitIn. Touch zones are restored by the name of models[gameplay.count]. Hero1 shows
	/// zones 0 to 3 and hides 4 and 5, Hero2 shows 0, 1, 2 and 4, and Hero3 shows 0, 1, 2 and 5.
	/// </summary>
	public void sitout()
	{
		print("ethy rakh");
		if (GetComponent<dogsactive>().models[gameplay.count].name.Equals("Hero1"))
		{
			print("Hero1");
			qms.CFPP.GetComponent<TouchController>().touchZones[0].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[1].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[2].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[3].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[3].Enable();
			qms.CFPP.GetComponent<TouchController>().touchZones[4].Hide();
			qms.CFPP.GetComponent<TouchController>().touchZones[5].Hide();
		}
		if (GetComponent<dogsactive>().models[gameplay.count].name.Equals("Hero2"))
		{
			qms.CFPP.GetComponent<TouchController>().touchZones[0].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[1].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[2].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[4].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[4].Enable();

		}
		if (GetComponent<dogsactive>().models[gameplay.count].name.Equals("Hero3"))
		{
			qms.CFPP.GetComponent<TouchController>().touchZones[0].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[1].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[2].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[5].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[5].Enable();
		}
		rccCanvas.GetComponent<Canvas>().enabled = false;
		// Drag goes back to 5, so the quest vehicle slows sharply once nobody is riding it.
		if (qms.questId == 2)
		{
			qms.zone3enemies.gameObject.transform.GetChild(3).GetComponent<Rigidbody>().drag = 5f;

			qms.zone3enemies.gameObject.transform.GetChild(3).GetComponentInChildren<MapMarker>().isActive = true;
		}
		if (qms.questId == 5)
		{
			qms.zone6enemies.gameObject.transform.GetChild(3).GetComponent<Rigidbody>().drag = 5f;

			qms.zone6enemies.gameObject.transform.GetChild(3).GetComponentInChildren<MapMarker>().isActive = true;
		}
		// The three branches differ only in the model index, so a gameplay.count outside 0 to 2
		// re-enables no walker, joystick or camera.
		if (gameplay.count == 0)
		{
			GetComponent<dogsactive>().models[0].gameObject.SetActive(true);
			GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
			qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<dogsactive>().getActivePlayer().transform;
			GetComponent<dogsactive>().getActiveCamera().SetActive(true);
		}
		if (gameplay.count == 1)
		{
			GetComponent<dogsactive>().models[1].gameObject.SetActive(true);
			GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
			qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<dogsactive>().getActivePlayer().transform;
			GetComponent<dogsactive>().getActiveCamera().SetActive(true);
		}
		if (gameplay.count == 2)
		{
			GetComponent<dogsactive>().models[2].gameObject.SetActive(true);
			GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
			qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<dogsactive>().getActivePlayer().transform;
			GetComponent<dogsactive>().getActiveCamera().SetActive(true);
		}
		GetComponent<flying>().btn_flyin.gameObject.SetActive(false);
		GetComponent<flying>().btn_flyout.gameObject.SetActive(false);
		GetComponent<QuestManager>().runfa.gameObject.SetActive(true);
		drivingCam.gameObject.SetActive(false);
		// Models 0, 1 and 2 are matched to germanshepherds, spider and policecar. In quest 2 the
		// hero lands 8 units along world x from child 3, so a child at (10, 0, 20) puts the hero
		// at (18, 0, 20), with the child's rotation.
		if (qms.questId == 2)
		{
			Vector3 dist1 = new Vector3(8f, 0f, 0f);
			if (GetComponent<dogsactive>().models[gameplay.count] == GetComponent<dogsactive>().models[0])
			{
				GetComponent<dogsactive>().germanshepherds.transform.position = GetComponent<QuestManager>().zone3enemies.transform.GetChild(3).transform.position + dist1;
				GetComponent<dogsactive>().germanshepherds.transform.rotation = GetComponent<QuestManager>().zone3enemies.transform.GetChild(3).transform.rotation;
			}
			if (GetComponent<dogsactive>().models[gameplay.count] == GetComponent<dogsactive>().models[1])
			{
				GetComponent<dogsactive>().spider.transform.position = GetComponent<QuestManager>().zone3enemies.transform.GetChild(3).transform.position + dist1;
				GetComponent<dogsactive>().spider.transform.rotation = GetComponent<QuestManager>().zone3enemies.transform.GetChild(3).transform.rotation;
			}
			if (GetComponent<dogsactive>().models[gameplay.count] == GetComponent<dogsactive>().models[2])
			{
				GetComponent<dogsactive>().policecar.transform.position = GetComponent<QuestManager>().zone3enemies.transform.GetChild(3).transform.position + dist1;
				GetComponent<dogsactive>().policecar.transform.rotation = GetComponent<QuestManager>().zone3enemies.transform.GetChild(3).transform.rotation;
			}
		}
		if (qms.questId == 5)
		{
			// Quest 5 offsets along world z instead, so a child at (10, 0, 20) gives (10, 0, 26).
			Vector3 dist1 = new Vector3(0f, 0f, 6f);
			if (GetComponent<dogsactive>().models[gameplay.count] == GetComponent<dogsactive>().models[0])
			{
				GetComponent<dogsactive>().germanshepherds.transform.position = GetComponent<QuestManager>().zone6enemies.transform.GetChild(3).transform.position + dist1;
				GetComponent<dogsactive>().germanshepherds.transform.rotation = GetComponent<QuestManager>().zone6enemies.transform.GetChild(3).transform.rotation;
			}
			if (GetComponent<dogsactive>().models[gameplay.count] == GetComponent<dogsactive>().models[1])
			{
				GetComponent<dogsactive>().spider.transform.position = GetComponent<QuestManager>().zone6enemies.transform.GetChild(3).transform.position + dist1;
				GetComponent<dogsactive>().spider.transform.rotation = GetComponent<QuestManager>().zone6enemies.transform.GetChild(3).transform.rotation;
			}
			if (GetComponent<dogsactive>().models[gameplay.count] == GetComponent<dogsactive>().models[2])
			{
				GetComponent<dogsactive>().policecar.transform.position = GetComponent<QuestManager>().zone6enemies.transform.GetChild(3).transform.position + dist1;
				GetComponent<dogsactive>().policecar.transform.rotation = GetComponent<QuestManager>().zone6enemies.transform.GetChild(3).transform.rotation;
			}
		}


		board_out.gameObject.SetActive(false);
		board_in.gameObject.SetActive(false);
		Walk.gameObject.SetActive(false);
		Fly.gameObject.SetActive(false);

		driving = false;
		sitinbool = false;
		// Runs for every quest id and reaches child 3 of zone3enemies whatever quest is active.
		qms.zone3enemies.gameObject.transform.GetChild(3).GetComponentInChildren<MapMarker>().isActive = true;

	}

	/// <summary>
	/// Undoes setin_its_vehicle. The walker lands 5 units along x and 5 along z from the car and
	/// keeps its own height. A dummy of the matching colour is spawned where the car stands.
	/// </summary>
	public void getOutOfVehicle_its()
	{
		btn_laser.gameObject.SetActive(true);
		GetComponent<flying>().btn_flyin.gameObject.SetActive(true);

		its_car = false;
		driving = false;

		GetComponent<dogsactive>().models[gameplay.count].gameObject.SetActive(true);
		GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
		GetComponent<dogsactive>().getActiveCamera().SetActive(true);
		rccCanvas.gameObject.SetActive(false);

		if (arrow)
		{
			arrow.gameObject.SetActive(false);
		}


		if (dynamic_car)
			GetComponent<dogsactive>().getActivePlayer().transform.position = new Vector3(dynamic_car.transform.position.x + 5, GetComponent<dogsactive>().getActivePlayer().transform.position.y, dynamic_car.transform.position.z + 5);
		// Matching is case-insensitive and tried in the order yellow, white, red. A name such as
		// "RedWhiteCar" matches white first. If no colour matches, dummy_obj keeps its earlier
		// value.
		if (Regex.IsMatch(vehicle.transform.name, "yellow", RegexOptions.IgnoreCase))
		{
			// Takes its rotation from the car's child 1 rather than the car root, and the car must
			// not be null here.
			dummy_obj = Instantiate(yellowdummy, dynamic_car.transform.position, dynamic_car.transform.GetChild(1).transform.rotation);
			dummy_obj.GetComponent<BoxCollider>().enabled = true;
			dummy_obj.GetComponent<Rigidbody>().useGravity = true;
		}
		else if (Regex.IsMatch(vehicle.transform.name, "white", RegexOptions.IgnoreCase))
		{
			dummy_obj = Instantiate(whitedummy, dynamic_car.transform.position, dynamic_car.transform.GetChild(1).transform.rotation);
			dummy_obj.GetComponent<BoxCollider>().enabled = true;
			dummy_obj.GetComponent<Rigidbody>().useGravity = true;
		}
		else if (Regex.IsMatch(vehicle.transform.name, "red", RegexOptions.IgnoreCase))
		{
			dummy_obj = Instantiate(reddummy, dynamic_car.transform.position, dynamic_car.transform.GetChild(1).transform.rotation);
			dummy_obj.GetComponent<BoxCollider>().enabled = true;
			dummy_obj.GetComponent<Rigidbody>().useGravity = true;
		}
		// The car is parked at (500, -15, 500) only after the dummy copies its position, so the
		// dummy appears where the car was driven.
		dynamic_car.transform.position = new Vector3(500, -15, 500);
		WalkFromDrive.gameObject.SetActive(false);
		WalkFromDrive_its.gameObject.SetActive(false);
		Drive.gameObject.SetActive(false);
		drivingCam.gameObject.SetActive(false);
		MainControl.SetActive(true);
	}

	/// <summary>
	/// Undoes sitInVehicle. The walker is placed 6 units along x and 1 along z from the vehicle and
	/// keeps its own height, but the car controller is left enabled.
	/// </summary>
	public void getOutOfVehicle()
	{
		GetComponent<flying>().btn_flyin.gameObject.SetActive(true);
		driving = false;
		GetComponent<dogsactive>().getActivePlayer().SetActive(true);
		GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
		GetComponent<dogsactive>().getActiveCamera().SetActive(true);
		btn_laser.gameObject.SetActive(true);
		if (arrow)
		{

			arrow.gameObject.SetActive(false);
		}


		if (vehicle)
			GetComponent<dogsactive>().getActivePlayer().transform.position = new Vector3(vehicle.transform.position.x + 6, GetComponent<dogsactive>().getActivePlayer().transform.position.y, vehicle.transform.position.z + 1);
		Walk.gameObject.SetActive(false);
		rccCanvas.gameObject.SetActive(false);
		WalkFromDrive.gameObject.SetActive(false);
		WalkFromDrive_its.gameObject.SetActive(false);
		Drive.gameObject.SetActive(false);
		drivingCam.gameObject.SetActive(false);
		MainControl.SetActive(true);
	}






	/// <summary>
	/// Waits 2 s, then shows the "CamRot" child of the current flyingRobo entry for another 2 s
	/// before hiding it again.
	/// </summary>
	IEnumerator successCam()
	{
		GameObject rotcam = flyingRobo[gameplay.count].transform.Find("CamRot").gameObject;
		yield return new WaitForSeconds(2f);
		rotcam.SetActive(true);
		yield return new WaitForSeconds(2f);
		rotcam.SetActive(false);


	}

	/// <summary>
	/// Reads the arrow field only after the 0.5 s wait, so it retargets whichever arrow is stored
	/// at that moment.
	/// </summary>
	IEnumerator changeArrowDelay(Transform newTarget)
	{
		yield return new WaitForSeconds(0.5f);
		arrow.GetComponent<arrow>().target = newTarget;
	}

	/// <summary>
	/// Stores the vehicle for sitInVehicle and swaps the exit button for the enter button.
	/// </summary>
	public void showDriveButton(GameObject vehicle)
	{
		this.vehicle = vehicle;
		Drive.gameObject.SetActive(true);
		WalkFromDrive.gameObject.SetActive(false);
	}

	/// <summary>
	/// Stores the vehicle for setin_its_vehicle, which reads its name to pick a coloured car.
	/// </summary>
	public void showDriveButton_its(GameObject vehicle)
	{
		this.vehicle = vehicle;
		Drive_its.gameObject.SetActive(true);
		WalkFromDrive.gameObject.SetActive(false);
	}

	/// <summary>
	/// Stores the bike for sit_in_bike, shows the bike enter button and hides the bike exit button.
	/// </summary>
	public void show_bikeDriveButton(GameObject vehicle)
	{
		bike = vehicle;
		bike_in_btn.gameObject.SetActive(true);
		WalkFromDrive.gameObject.SetActive(false);
		bike_out_btn.gameObject.SetActive(false);

	}

	/// <summary>
	/// The colour is picked in the same order as in getOutOfVehicle_its. If the name holds none of
	/// the three words, the walker stays hidden and no car or camera is turned on.
	/// </summary>
	public void setin_its_vehicle()
	{
		its_car = true;
		GetComponent<dogsactive>().getActivePlayer().SetActive(false);
		GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
		GetComponent<dogsactive>().getActiveCamera().SetActive(false);
		WalkFromDrive_its.gameObject.SetActive(true);
		Drive_its.gameObject.SetActive(false);
		board_in.gameObject.SetActive(false);

		if (Regex.IsMatch(vehicle.transform.name, "yellow", RegexOptions.IgnoreCase))
		{
			drive_coloured_car("yellow");
		}
		else if (Regex.IsMatch(vehicle.transform.name, "white", RegexOptions.IgnoreCase))
		{
			drive_coloured_car("white");
		}
		else if (Regex.IsMatch(vehicle.transform.name, "red", RegexOptions.IgnoreCase))
		{
			drive_coloured_car("red");
		}
	}

	/// <summary>
	/// The car of the given colour takes the scene vehicle's pose and the "Player" tag.
	/// </summary>
	void drive_coloured_car(string car)
	{
		if (car == "yellow")
		{
			dynamic_car = yellow_car;

			dynamic_car.transform.position = vehicle.transform.position;
			dynamic_car.transform.rotation = vehicle.transform.rotation;
		}
		else if (car == "red")
		{
			dynamic_car = red_car;

			dynamic_car.transform.position = vehicle.transform.position;
			dynamic_car.transform.rotation = vehicle.transform.rotation;
		}
		else if (car == "white")
		{
			dynamic_car = white_car;

			dynamic_car.transform.position = vehicle.transform.position;
			dynamic_car.transform.rotation = vehicle.transform.rotation;
		}
		if (dynamic_car)
		{
			dynamic_car.tag = "Player";
		}

		// The renderer is switched off and back on within one call, so it ends up enabled.
		vehicle.GetComponentInChildren<Renderer>().enabled = false;
		vehicle.transform.position = new Vector3(0, 0, 50);
		vehicle.GetComponentInChildren<Renderer>().enabled = true;
		Walk.gameObject.SetActive(false);
		Fly.gameObject.SetActive(false);
		rccCanvas.gameObject.SetActive(true);
		drivingCam.GetComponent<VehicleCamera>().target = dynamic_car.transform;
		drivingCam.SetActive(true);
		dynamic_car.gameObject.SetActive(true);

		MainControl.SetActive(false);

		driving = true;
	}
	/// <summary>
	/// A stored "car1" of 1 shows board_out and hides board_in. A "car2" of 2 shows board_out and
	/// leaves board_in as it is. A missing key reads 0, so neither branch runs.
	/// </summary>
	void playmodeplayeridcheck()
	{
		int car1 = PlayerPrefs.GetInt("car1");
		print("abc value " + car1);
		if (car1 == 1)
		{
			board_out.gameObject.SetActive(true);
			board_in.gameObject.SetActive(false);

		}
		int car2 = PlayerPrefs.GetInt("car2");
		print("abc value " + car2);
		if (car2 == 2)
		{

			board_out.gameObject.SetActive(true);

		}
	}


	/// <summary>
	/// Clears board_status, shows runfa and starts the timed sequence in waterboard_out.
	/// </summary>
	public void watr_b_out()
	{
		board_status = false;
		GetComponent<QuestManager>().runfa.gameObject.SetActive(true);
		StartCoroutine(waterboard_out());
	}




	/// <summary>
	/// Runs for about 4 s. The germanshepherds model first takes the active player's pose while the
	/// particle plays. After 2 s it replaces the spider, its joystick, minimap target and camera
	/// framing switch over, and 2 s later the particle is hidden.
	/// </summary>
	public IEnumerator waterboard_out()
	{
		particle.SetActive(true);
		qms.RCCCanvas.gameObject.SetActive(false);
		GetComponent<dogsactive>().germanshepherds.transform.position = GetComponent<dogsactive>().getActivePlayer().transform.position;
		GetComponent<dogsactive>().germanshepherds.transform.rotation = GetComponent<dogsactive>().getActivePlayer().transform.rotation;
		GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[0].Show();
		GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[1].Show();
		GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[2].Show();
		GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[3].Show();
		GetComponent<dogsactive>().cfpp.SetActive(true);
		yield return new WaitForSeconds(2f);
		GetComponent<dogsactive>().germanshepherds.SetActive(true);
		GetComponent<dogsactive>().spider.SetActive(false);
		GetComponent<dogsactive>().joysticks.SetActive(true);
		GetComponent<dogsactive>().spider_joystick.SetActive(false);
		qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<dogsactive>().germanshepherds.transform;
		GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().target = GetComponent<dogsactive>().germanshepherds.transform;
		// The camera is framed for the new model at distance 7.79, height 3.94 and angle 16.38.
		GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().distance = 7.79f;
		GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().height = 3.94f;
		GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().Angle = 16.38f;
		yield return new WaitForSeconds(2f);
		particle.SetActive(false);

	}

	/// <summary>
	/// Needs bike set by show_bikeDriveButton. The minimap and marker changes use zone5enemies
	/// child 0 whatever quest is active, so that path must exist in the scene.
	/// </summary>
	public void sit_in_bike()
	{
		GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
		GetComponent<dogsactive>().getActiveCamera().SetActive(false);
		GetComponent<dogsactive>().getActivePlayer().SetActive(false);
		bike_out_btn.gameObject.SetActive(false);
		bike_in_btn.gameObject.SetActive(false);
		board_in.gameObject.SetActive(false);
		if (qms.questId == 4)
		{
			// In quest 4, if any of children 4, 5 or 6 under child 1 of child 0 carries the
			// "rdeath" tag, the death model for the current hero is shown. bikeout hides it again
			// with the same test.
			if (qms.zone5enemies.gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).transform.GetChild(4).tag == "rdeath" || qms.zone5enemies.gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).transform.GetChild(5).tag == "rdeath" || qms.zone5enemies.gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).transform.GetChild(6).tag == "rdeath")
			{
				deathmodel.models[gameplay.count].SetActive(true);
			}
		}
		bike_canvas.gameObject.SetActive(true);
		bike.GetComponentInChildren<Renderer>().enabled = false;
		// The renderer is switched off and back on within one call, so it ends up enabled.
		bike.GetComponentInChildren<Renderer>().enabled = true;
		qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<QuestManager>().zone5enemies.transform.GetChild(0).transform;
		qms.zone5enemies.gameObject.transform.GetChild(0).GetComponentInChildren<MapMarker>().isActive = false;

		Walk.gameObject.SetActive(false);
		Fly.gameObject.SetActive(false);
		bike_cam.gameObject.SetActive(true);

		MainControl.SetActive(false);

		driving = true;
	}

	/// <summary>
	/// Undoes sit_in_bike. Unlike sitout, the Hero2 and Hero3 branches also hide touch zone 3, and
	/// each branch restores the minimap, marker, joystick, runfa and camera.
	/// </summary>
	public void bikeout()
	{
		btn_laser.gameObject.SetActive(true);
		bike_out_btn.gameObject.SetActive(false);
		GetComponent<flying>().btn_flyin.gameObject.SetActive(true);

		driving = false;
		if (qms.questId == 4)
		{
			if (qms.zone5enemies.gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).transform.GetChild(4).tag == "rdeath" || qms.zone5enemies.gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).transform.GetChild(5).tag == "rdeath" || qms.zone5enemies.gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).transform.GetChild(6).tag == "rdeath")
			{
				deathmodel.models[gameplay.count].SetActive(false);
			}
		}
		if (GetComponent<dogsactive>().models[gameplay.count].name.Equals("Hero1"))
		{
			print("Hero1");
			qms.CFPP.GetComponent<TouchController>().touchZones[0].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[1].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[2].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[3].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[3].Enable();
			qms.CFPP.GetComponent<TouchController>().touchZones[4].Hide();
			qms.CFPP.GetComponent<TouchController>().touchZones[5].Hide();
			print("count 0");
			GetComponent<dogsactive>().models[0].gameObject.SetActive(true);
			qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<dogsactive>().getActivePlayer().transform;
			qms.zone5enemies.gameObject.transform.GetChild(0).GetComponentInChildren<MapMarker>().isActive = true;
			GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
			qms.runfa.gameObject.SetActive(true);
			GetComponent<dogsactive>().getActiveCamera().SetActive(true);
		}
		if (GetComponent<dogsactive>().models[gameplay.count].name.Equals("Hero2"))
		{
			print("Hero2");
			qms.CFPP.GetComponent<TouchController>().touchZones[0].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[1].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[2].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[3].Hide();
			qms.CFPP.GetComponent<TouchController>().touchZones[4].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[4].Enable();
			qms.CFPP.GetComponent<TouchController>().touchZones[5].Hide();
			print("count 1");
			GetComponent<dogsactive>().models[1].gameObject.SetActive(true);
			GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
			qms.runfa.gameObject.SetActive(true);
			qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<dogsactive>().getActivePlayer().transform;
			qms.zone5enemies.gameObject.transform.GetChild(0).GetComponentInChildren<MapMarker>().isActive = true;
			GetComponent<dogsactive>().getActiveCamera().SetActive(true);
		}
		if (GetComponent<dogsactive>().models[gameplay.count].name.Equals("Hero3"))
		{
			qms.CFPP.GetComponent<TouchController>().touchZones[0].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[1].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[2].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[3].Hide();
			qms.CFPP.GetComponent<TouchController>().touchZones[4].Hide();
			qms.CFPP.GetComponent<TouchController>().touchZones[5].Show();
			qms.CFPP.GetComponent<TouchController>().touchZones[5].Enable();
			GetComponent<dogsactive>().models[2].gameObject.SetActive(true);
			GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
			qms.runfa.gameObject.SetActive(true);
			qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<dogsactive>().getActivePlayer().transform;
			qms.zone5enemies.gameObject.transform.GetChild(0).GetComponentInChildren<MapMarker>().isActive = true;
			GetComponent<dogsactive>().getActiveCamera().SetActive(true);
		}
		// The matching hero is placed 4 units along world minus z from zone5enemies child 0, so a
		// child at (0, 0, 10) puts it at (0, 0, 6), with the child's rotation.
		Vector3 dist1 = new Vector3(0f, 0f, -4f);
		if (GetComponent<dogsactive>().models[gameplay.count] == GetComponent<dogsactive>().models[0])
		{
			GetComponent<dogsactive>().germanshepherds.transform.position = GetComponent<QuestManager>().zone5enemies.transform.GetChild(0).transform.position + dist1;
			GetComponent<dogsactive>().germanshepherds.transform.rotation = GetComponent<QuestManager>().zone5enemies.transform.GetChild(0).transform.rotation;
		}
		if (GetComponent<dogsactive>().models[gameplay.count] == GetComponent<dogsactive>().models[1])
		{
			GetComponent<dogsactive>().spider.transform.position = GetComponent<QuestManager>().zone5enemies.transform.GetChild(0).transform.position + dist1;
			GetComponent<dogsactive>().spider.transform.rotation = GetComponent<QuestManager>().zone5enemies.transform.GetChild(0).transform.rotation;
		}
		if (GetComponent<dogsactive>().models[gameplay.count] == GetComponent<dogsactive>().models[2])
		{
			GetComponent<dogsactive>().policecar.transform.position = GetComponent<QuestManager>().zone5enemies.transform.GetChild(0).transform.position + dist1;
			GetComponent<dogsactive>().policecar.transform.rotation = GetComponent<QuestManager>().zone5enemies.transform.GetChild(0).transform.rotation;
		}

		if (arrow)
		{
			arrow.gameObject.SetActive(false);
		}
		if (dynamic_bike)
			GetComponent<dogsactive>().getActivePlayer().transform.position = new Vector3(dynamic_bike.transform.position.x + 5, dynamic_bike.transform.position.y, dynamic_bike.transform.position.z + 5);
		bike_canvas.gameObject.SetActive(false);
		WalkFromDrive.gameObject.SetActive(false);
		Drive.gameObject.SetActive(false);
		bike_out_btn.gameObject.SetActive(false);
		bike_cam.gameObject.SetActive(false);
		MainControl.SetActive(true);
	}

	/// <summary>
	/// Hides every enter and exit button for cars and the bike.
	/// </summary>
	public void hideDriveButton()
	{
		Drive.gameObject.SetActive(false);
		WalkFromDrive.gameObject.SetActive(false);
		Drive_its.gameObject.SetActive(false);
		bike_in_btn.gameObject.SetActive(false);
		bike_out_btn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Moves only the player dogsactive reports as active when called.
	/// </summary>
	public void spawnWalkerAtPoint(Vector3 pos)
	{
		GetComponent<dogsactive>().getActivePlayer().transform.position = pos;
	}

	/// <summary>
	/// Starts the same 2 s then 5 s sequence as laser.
	/// </summary>
	public void duyoff()
	{
		StartCoroutine(dummyoff());
	}

	/// <summary>
	/// dummy_obj is read after each wait, so a newer dummy stored in the meantime is the one that
	/// gets gravity and is destroyed.
	/// </summary>
	IEnumerator dummyoff()
	{
		yield return new WaitForSeconds(2f);
		dummy_obj.GetComponent<Rigidbody>().useGravity = true;
		yield return new WaitForSeconds(5);
		Destroy(dummy_obj.gameObject);
	}


	/// <summary>
	/// Starts the same sequence as duyoff on whatever dummy_obj holds.
	/// </summary>
	public void laser()
	{
		StartCoroutine(laseron());
	}

	/// <summary>
	/// Turns on gravity for the dummy after 2 s and destroys it 5 s later, 7 s after the start.
	/// </summary>
	IEnumerator laseron()
	{
		yield return new WaitForSeconds(2f);
		dummy_obj.GetComponent<Rigidbody>().useGravity = true;
		yield return new WaitForSeconds(5);
		Destroy(dummy_obj.gameObject);
	}

}
