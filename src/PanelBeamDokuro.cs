/*
 * Skull panel of kind DOKURO; riding it plays the effect, turns it into a flower and records the
 * recovery position.
 */
using UnityEngine;

public class PanelBeamDokuro : Panel {

	// Use this for initialization
	void Start () {
		kind = KIND.DOKURO;
	}

	override public void OnRidden(GameObject player){
		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition(player);
	}
}
