/*
 * Slides the panel back and forth along local X by 0.1 per physics step while the static flag is
 * set. FloorMoveStart and FloorMoveEnd switch that flag for every instance at once, and
 * movePattern chooses the swing length.
 */
using UnityEngine;

public class PanelFloorMove : Panel {

	private int floorMovetime;
	public static bool isFloorMoveState;
	[SerializeField] private int movePattern;
	private int move = 1;

	private void Start () {
		kind = KIND.NORMAL;
	}

	private void FixedUpdate () {
		if (isFloorMoveState) {
			// A movePattern other than 0 or 1 leaves the panel still.
			if(movePattern == 0){
				MovePattern01();
			}
			if(movePattern == 1){
				MovePattern02();
			}
		}
	}

	private void MovePattern01() {
		floorMovetime++;
		// The direction flips at count 245 and the count resets at 246, so each leg lasts 246
		// steps, about 24.6 units.
		if (floorMovetime % 245 == 0) {
			move*=-1;
		}
		if (floorMovetime % 246 == 0) {
			floorMovetime = 0;
		}
		if(move == 1) {
			gameObject.transform.localPosition += new Vector3(0.1f,0f,0f);
		}
		else {
			gameObject.transform.localPosition -= new Vector3(0.1f,0f,0f);
		}
	}

	private void MovePattern02() {
		floorMovetime++;
		// The flip comes at 120 and the reset at 121, so each leg lasts 121 steps, about 12.1
		// units.
		if (floorMovetime % 120 == 0) {
			move*=-1;
		}
		if (floorMovetime % 121 == 0) {
			floorMovetime = 0;
		}
		if(move == 1) {
			gameObject.transform.localPosition += new Vector3(0.1f,0f,0f);
		}
		else {
			gameObject.transform.localPosition -= new Vector3(0.1f,0f,0f);
		}
	}

	public override void OnRidden (GameObject player) {
		if (player.tag != "BeamDokuro" && player.tag != "BeamFloor") {

		}
	}

	public static void FloorMoveStart () {
		isFloorMoveState = true;
	}

	public static void FloorMoveEnd () {
		isFloorMoveState = false;
	}

}
