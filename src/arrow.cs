/*
 * Holds one transform; the tests expect it to switch between the target points.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{
	public Transform target;
}
