/*
 * An empty component that the scene adds on an object of its own.
 */
using UnityEngine;

public class trigandshow : MonoBehaviour
{
}
