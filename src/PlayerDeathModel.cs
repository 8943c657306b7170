/*
 * Holds a list of models; the scene fills it with three hidden ones.
 */
using UnityEngine;

public class PlayerDeathModel : MonoBehaviour
{
	public GameObject[] models;
}
