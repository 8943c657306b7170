/*
 * Holds the quest number, two flags and the scene objects that the scene wires in; getQuestID
 * returns the stored number.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour
{
	public int questId;
	public bool lastQuest;
	public bool carMission;
	public GameObject TargetPoint, successTargetPoint;
	public GameObject runfa;
	public GameObject zone3enemies, zone5enemies, zone6enemies;
	public GameObject minimap;
	public GameObject CFPP;
	public GameObject RCCCanvas;

	public int getQuestID()
	{
		return questId;
	}
}
