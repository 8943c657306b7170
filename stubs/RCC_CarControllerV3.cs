// Stand-in for the car physics asset's controller, which is not rebuilt: the script only
// enables it when the hero takes the wheel.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
}
