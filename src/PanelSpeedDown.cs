/*
 * On any rider, swaps to the flower panel, then records that rider's position.
 */
using UnityEngine;

public class PanelSpeedDown : Panel {
	
	private void Start () {
		kind = KIND.SPEED_DOWN;
	}
	
	public override void OnRidden ( GameObject player ) {
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
	}
}
