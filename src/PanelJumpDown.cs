/*
 * On any rider, swaps to the flower panel, then records that rider's position.
 */
using UnityEngine;

public class PanelJumpDown : Panel {
	
	private void Start () {
		kind = KIND.JUMP_DOWN;
	}
	
	public override void OnRidden ( GameObject player ) {
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
	}
}
