/*
 * On any rider, swaps to the flower panel and records the rider's position.
 */
using UnityEngine;

public class PanelLeftMove : Panel {
	
	private void Start () {
		kind = KIND.ARROW_LEFT;
	}
	
	public override void OnRidden ( GameObject player ) {
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
	}
}
