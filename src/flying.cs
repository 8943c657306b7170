/*
 * Holds the fly-in and fly-out button objects that the scene wires in.
 */
using UnityEngine;

public class flying : MonoBehaviour
{
	public GameObject btn_flyin, btn_flyout;
}
