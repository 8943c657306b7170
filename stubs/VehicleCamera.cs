// Stand-in for the asset's follow camera: it holds what it follows and how, as the script sets it.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float height;
	public float Angle;
}
