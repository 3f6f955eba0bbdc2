/*
 * On any rider, swaps to the flower panel, then records the rider's position.
 */
using UnityEngine;

public class PanelLevelUp : Panel {
	
	private void Start () {
		kind = KIND.LV_UP;
	}
	
	public override void OnRidden ( GameObject player ) {
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
	}
}
