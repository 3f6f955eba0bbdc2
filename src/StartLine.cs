/*
 * Tells GameMain when any collider not tagged BeamDokuro or BeamFloor enters this trigger.
 */
using UnityEngine;


public class StartLine : MonoBehaviour
{
	private GameMain gameMain;

	void Start()
	{
		gameMain = FindObjectOfType<GameMain>();
	}

	void OnTriggerEnter(Collider c)
	{	
		// 不意に落ちてくるビーム床をロックオンしてしまわないように対策
		if(!c.CompareTag("BeamDokuro") && !c.CompareTag("BeamFloor")) {
			gameMain.OnTriggerEnterStartLine();
		}
	}
}
