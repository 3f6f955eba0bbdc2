/*
 * Marks the panel as ARROW_LEFT; riding it plays the effect, turns it into a flower and records
 * the recovery position.
 */
using UnityEngine;


public class PanelArrowLeft : Panel {

	// Use this for initialization
	void Start () {
		kind = KIND.ARROW_LEFT;
	}

	override public void OnRidden(GameObject player){
		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition(player);
	}
}
