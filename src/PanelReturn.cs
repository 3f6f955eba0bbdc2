/*
 * On any rider, plays the effect, swaps to the flower panel and records the rider's position.
 */
using UnityEngine;

public class PanelReturn : Panel {
	
	private void Start () {
		kind = KIND.RETURN;
	}
	
	public override void OnRidden ( GameObject player ) {
		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
	}
}
