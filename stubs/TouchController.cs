// Stand-in for the touch input asset's controller: its zones are objects of their own, shown,
// hidden and enabled by the script.
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public TouchZone[] touchZones;
}

public class TouchZone : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Enable()
	{
		enabled = true;
	}
}
