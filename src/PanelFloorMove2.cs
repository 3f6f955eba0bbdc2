/*
 * Slides along local X by 0.1 per physics step while its own static flag is set, reversing
 * direction once every 101 steps. FloorMove2Start and FloorMove2End toggle that flag for all
 * instances.
 */
using UnityEngine;

public class PanelFloorMove2 : Panel {

	private int floorMovetime;
	public static bool isFloorMoveState;
	/// <summary>
	/// Starting at -1 makes the first leg head toward negative X; a flip at 100 and a reset at 101
	/// give legs of about 10.1 units.
	/// </summary>
	private int move = -1;

	private void Start () {
		kind = KIND.NORMAL;
	}

	private void FixedUpdate () {
		if (isFloorMoveState) {
			floorMovetime++;
			if (floorMovetime % 100 == 0) {
				move*=-1;
			}
			if (floorMovetime % 101 == 0) {
				floorMovetime = 0;
			}
			if(move == 1) {
				gameObject.transform.localPosition += new Vector3(0.1f,0f,0f);
			}
			else {
				gameObject.transform.localPosition -= new Vector3(0.1f,0f,0f);
			}
		}
	}

	public override void OnRidden (GameObject player) {
		if (player.tag != "BeamDokuro" && player.tag != "BeamFloor") {

		}
	}

	public static void FloorMove2Start () {
		isFloorMoveState = true;
	}

	public static void FloorMove2End () {
		isFloorMoveState = false;
	}
}
