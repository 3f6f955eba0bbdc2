/*
 * On any rider, plays the effect, swaps to the flower panel and records the rider's position.
 */
using UnityEngine;

public class PanelNoDamage : Panel {
	
	private void Start () {
		kind = KIND.NO_DAMAGE;
	}
	
	public override void OnRidden ( GameObject player ) {
		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
	}
}
