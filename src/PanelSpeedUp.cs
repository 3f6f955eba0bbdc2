/*
 * On any rider, swaps to the flower panel and records the rider's position.
 */
using UnityEngine;

public class PanelSpeedUp : Panel {
	
	private void Start () {
		kind = KIND.SPEED_UP;
	}
	
	public override void OnRidden ( GameObject player ) {
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
	}
}
