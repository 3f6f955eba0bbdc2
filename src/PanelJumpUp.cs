/*
 * On any rider, swaps to the flower panel, then records the rider's position.
 */
using UnityEngine;

public class PanelJumpUp : Panel {
	
	private void Start () {
		kind = KIND.JUMP_UP;
	}
	
	public override void OnRidden ( GameObject player ) {
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
	}
}
