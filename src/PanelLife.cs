/*
 * On any rider, plays the effect, swaps to the flower panel and records the rider's position.
 */
using UnityEngine;

public class PanelLife : Panel {

	ParticleSystem[] lifeEffects;
	
	private void Start () {
		kind = KIND.LIFE;
	}
	
	public override void OnRidden ( GameObject player ) {
		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
	}

}
