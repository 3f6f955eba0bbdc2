/*
 * Marks the panel as ARROW_DOWN; riding it plays the effect, turns it into a flower and records
 * the recovery position.
 */
using UnityEngine;


public class PanelArrowDown : Panel {

	// Use this for initialization
	void Start () {
		kind = KIND.ARROW_DOWN;
	}

	override public void OnRidden(GameObject player){
		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition(player);
	}
}
