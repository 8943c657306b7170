using UnityEngine;

public class dogsactive : MonoBehaviour
{
	public GameObject[] models;
	public GameObject germanshepherds, spider, policecar;
	public GameObject cfpp;
	public GameObject joysticks, spider_joystick;
	public GameObject heroCamera;

	public GameObject getActivePlayer()
	{
		return models[gameplay.count];
	}

	// The spider has a joystick of its own and the other heroes share one, as waterboard_out
	// pairs them.
	public GameObject getActiveJoystick()
	{
		if (getActivePlayer() == spider)
		{
			return spider_joystick;
		}
		return joysticks;
	}

	public GameObject getActiveCamera()
	{
		return heroCamera;
	}
}
