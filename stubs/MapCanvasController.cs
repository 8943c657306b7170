// Stand-in for the minimap asset's canvas: it holds the transform that the map centres on.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
	public Transform playerTransform;
}
