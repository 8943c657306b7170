/*
 * Checks Tranformation by loading the scene, calling its public methods directly and reading
 * object state back from the stub's static world. Engine.Pass moves game time forward so that
 * coroutine waits can be stepped across. Every test reloads the scene first, because objects are
 * looked up by name in Engine.objects. Start runs Program.Main with empty input and checks the
 * printed change report.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TranformationTests
{
	/// <summary>
	/// First throws when no object has the name, and returns the earliest one made when several
	/// share it, so only unique names are looked up here.
	/// </summary>
	static GameObject Find(string name)
	{
		return Engine.objects.First(g => g.name == name);
	}

	/// <summary>
	/// Load then Start, the same steps Main takes, without the console.
	/// </summary>
	static Tranformation Started(int hero, int quest, bool carMission = false)
	{
		Tranformation script = Scene.Load(hero, quest, carMission: carMission);
		Scene.Start();
		return script;
	}

	/// <summary>
	/// Empty input ends Main's read loop at once, so the output holds only the start report; output
	/// is then pointed back at the real console.
	/// </summary>
	static string Start(params string[] args)
	{
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader(""));
		Console.SetOut(output);
		Program.Main(args);
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		return output.ToString();
	}

	[Fact]
	public void StartShowsTheBoardFromTheStoredCars()
	{
		// Report prints "path member: before -> after" for every value that Start changed, since
		// the snapshot before Start is taken after Load.
		string stored = Start("hero=1", "quest=2", "car1=1", "car2=2");
		Assert.Contains("abc value 1\nabc value 2\n", stored);
		Assert.Contains("GameController Tranformation.questId: 0 -> 2", stored);
		Assert.Contains("Walk active: True -> False", stored);
		Assert.Contains("board_out active: False -> True", stored);

		// Without car keys nothing is stored, so both reads give 0 and no board button is expected
		// to change.
		string none = Start("hero=1", "quest=2");
		Assert.Contains("abc value 0\nabc value 0\n", none);
		Assert.DoesNotContain("board_out", none);
	}

	[Fact]
	public void DrivesSceneCarsInARow()
	{
		// Hero 0 means Hero1 is the active walker.
		Tranformation script = Started(0, 0, carMission: true);
		script.showDriveButton(Find("Car"));
		script.sitInVehicle();
		arrow pointer = Find("Car").GetComponentInChildren<arrow>();
		Assert.False(Find("Hero1").activeSelf);
		Assert.True(Find("Car").GetComponent<RCC_CarControllerV3>().enabled);
		Assert.False(Find("Pointer").activeSelf);
		Assert.Equal("TargetPoint", pointer.target.name);
		// Half a second is expected to be enough for the arrow to switch to the success point.
		Engine.Pass(0.5f);
		Assert.Equal("successTargetPoint", pointer.target.name);
		Assert.Equal("Car", script.drivingCam.GetComponent<VehicleCamera>().target.name);

		script.getOutOfVehicle();
		Assert.True(Find("Hero1").activeSelf);
		Assert.Equal(new Vector3(16, 1, 21), Find("Hero1").transform.position);
		Assert.False(pointer.gameObject.activeSelf);
		Assert.True(script.MainControl.activeSelf);

		// Old Car has no Pointer: the caught exception leaves the rest of the entry running.
		script.showDriveButton(Find("Old Car"));
		script.sitInVehicle();
		Assert.True(script.driving);
		Assert.True(Find("Old Car").transform.Find("ArrowObject").gameObject.activeSelf);
	}

	/// <summary>
	/// The White Van is names[1], at (-20, 0, 5). The twin is expected to take its place and the
	/// Player tag, and the exit to leave a copy whose name carries "(Clone)" from Instantiate.
	/// </summary>
	static GameObject DriveWhiteVan(Tranformation script)
	{
		script.showDriveButton_its(Find("White Van"));
		script.setin_its_vehicle();
		Assert.Equal(new Vector3(-20, 0, 5), script.white_car.transform.position);
		Assert.Equal("Player", script.white_car.tag);
		script.getOutOfVehicle_its();
		return Find("whitedummy(Clone)");
	}

	[Fact]
	public void DrivesAColouredCarAndBringsTheActiveHeroBack()
	{
		// Hero 1 starts, so Hero2, not Hero1, must come back.
		Tranformation script = Started(1, 0);
		GameObject dummy = DriveWhiteVan(script);
		Assert.True(Find("Hero2").activeSelf);
		Assert.False(Find("Hero1").activeSelf);
		Assert.Equal(new Vector3(-15, 1, 10), Find("Hero2").transform.position);
		Assert.Equal(new Vector3(0, 0, 50), Find("White Van").transform.position);
		Assert.Equal(new Vector3(-20, 0, 5), dummy.transform.position);
		Assert.Equal(Scene.turned, dummy.transform.rotation);
		Assert.True(dummy.GetComponent<BoxCollider>().enabled);
		// The twin ends back at the parking spot that Scene gave it.
		Assert.Equal(new Vector3(500, -15, 500), script.white_car.transform.position);
	}

	[Fact]
	public void DropsTheDummyAfterSevenSeconds()
	{
		Tranformation script = Started(0, 0);
		GameObject dummy = DriveWhiteVan(script);
		script.duyoff();
		// The wait falls due at 7 seconds. Pass resumes routines due at or before its end, so the
		// second step reaches it, and the implicit bool then reads the destroyed dummy as false.
		Engine.Pass(6.9f);
		Assert.True(dummy);
		Engine.Pass(0.1f);
		Assert.False(dummy);
	}

	[Theory]
	[InlineData(2, "zone3enemies", 48, 10, 2)]
	[InlineData(5, "zone6enemies", 60, 16, 5)]
	[InlineData(2, "zone3enemies", 48, 10, 0)]
	public void RidesTheQuestVehicleOfTheQuest(int quest, string zone, float x, float z, int startQuest)
	{
		Tranformation script = Started(0, startQuest);
		// Child 3 is the one that Zone set up as the quest vehicle.
		GameObject vehicle = Find(zone).transform.GetChild(3).gameObject;
		QuestManager qm = script.GetComponent<QuestManager>();
		// The quest may be reached after the start.
		qm.questId = quest;
		script.sitIn();
		// Drag 5 from the scene is expected to fall to 0.05 while ridden and return to 5 after
		// sitout.
		Assert.Equal(0.05f, vehicle.GetComponent<Rigidbody>().drag);
		Assert.False(vehicle.GetComponentInChildren<MapMarker>().isActive);
		Assert.False(Find(zone).transform.GetChild(1).gameObject.activeSelf);
		Assert.True(Find(zone).transform.GetChild(4).gameObject.activeSelf);
		Assert.Same(vehicle.transform, qm.minimap.GetComponent<MapCanvasController>().playerTransform);

		script.sitout();
		TouchZone[] zones = qm.CFPP.GetComponent<TouchController>().touchZones;
		// After leaving, the first four touch zones are expected shown and the last two hidden.
		Assert.Equal(new[] { true, true, true, true, false, false }, zones.Select(t => t.gameObject.activeSelf));
		Assert.Equal(5, vehicle.GetComponent<Rigidbody>().drag);
		Assert.True(vehicle.GetComponentInChildren<MapMarker>().isActive);
		Assert.Equal(new Vector3(x, 0, z), Find("Hero1").transform.position);
		Assert.Equal(vehicle.transform.rotation, Find("Hero1").transform.rotation);
	}

	[Theory]
	[InlineData("rdeath", true, 4)]
	[InlineData("Untagged", false, 4)]
	[InlineData("rdeath", true, 0)]
	public void RidesTheBikeWithTheDeathModelWhenTagged(string tag, bool shown, int startQuest)
	{
		// Hero 2 means Hero3 walks. The quest is set to 4 after Start, and part 5 of the bike's
		// "1" child gets the tag of each case.
		Tranformation script = Started(2, startQuest);
		script.GetComponent<QuestManager>().questId = 4;
		GameObject bike = Find("Bike");
		bike.transform.GetChild(1).GetChild(5).gameObject.tag = tag;
		script.show_bikeDriveButton(bike);
		Assert.True(script.bike_in_btn.gameObject.activeSelf);
		script.sit_in_bike();
		Assert.Equal(shown, Find("Death3").activeSelf);
		Assert.True(script.bike_cam.gameObject.activeSelf);
		Assert.False(bike.GetComponentInChildren<MapMarker>().isActive);

		script.bikeout();
		TouchZone[] zones = Find("CFPP").GetComponent<TouchController>().touchZones;
		Assert.Equal(new[] { true, true, true, false, false, true }, zones.Select(t => t.gameObject.activeSelf));
		Assert.False(Find("Death3").activeSelf);
		Assert.True(Find("Hero3").activeSelf);
		// The bike stands at (70, 0, 30) in the scene.
		Assert.Equal(new Vector3(70, 0, 26), Find("Hero3").transform.position);
	}

	[Fact]
	public void GetsOffTheWaterBoardAsTheFirstHero()
	{
		// Hero 1 starts on the spider; Hero2's "par" child is the particle watched here.
		Tranformation script = Started(1, 0);
		VehicleCamera camera = Find("HeroCamera").GetComponent<VehicleCamera>();
		GameObject particle = Find("Hero2").transform.Find("par").gameObject;
		script.watr_b_out();
		Assert.True(particle.activeSelf);
		// Hero1 is expected to move to Hero2's spot, (2, 1, 2), at once, while the swap of active
		// heroes waits for time to pass.
		Assert.Equal(new Vector3(2, 1, 2), Find("Hero1").transform.position);
		Engine.Pass(2);
		Assert.True(Find("Hero1").activeSelf);
		Assert.False(Find("Hero2").activeSelf);
		Assert.True(Find("Joysticks").activeSelf);
		Assert.False(Find("SpiderJoystick").activeSelf);
		Assert.Equal("Hero1", camera.target.name);
		// Exact float comparison, so the camera values must be set to these very numbers.
		Assert.Equal(new[] { 7.79f, 3.94f, 16.38f }, new[] { camera.distance, camera.height, camera.Angle });
		Assert.True(particle.activeSelf);
		// Two more seconds are expected to hide the particle again.
		Engine.Pass(2);
		Assert.False(particle.activeSelf);
	}

	[Fact]
	public void HidesTheDriveButtons()
	{
		Tranformation script = Started(0, 0);
		script.showDriveButton(Find("Car"));
		script.show_bikeDriveButton(Find("Bike"));
		script.hideDriveButton();
		Assert.False(script.Drive.gameObject.activeSelf);
		Assert.False(script.bike_in_btn.gameObject.activeSelf);
	}

	[Fact]
	public void PlacesTheWalkerAtATypedPoint()
	{
		Tranformation script = Started(2, 0);
		// Run parses three invariant-culture numbers into a Vector3; with only two it returns
		// false before calling anything.
		Assert.True(Program.Run(script, "spawnWalkerAtPoint 5 2 -7"));
		Assert.Equal(new Vector3(5, 2, -7), Find("Hero3").transform.position);
		Assert.False(Program.Run(script, "spawnWalkerAtPoint 5 2"));
	}
}
