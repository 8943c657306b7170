using UnityEngine;

public class gameplay : MonoBehaviour
{
	// The chosen hero: an index into dogsactive.models.
	public static int count;
}
