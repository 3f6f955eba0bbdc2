/*
 * Marks the panel as ARROW_RIGHT; riding it plays the effect, turns it into a flower and records
 * the recovery position.
 */
using UnityEngine;

public class PanelArrowRight : Panel {

	// Use this for initialization
	void Start () {
		kind = KIND.ARROW_RIGHT;
	}

	override public void OnRidden(GameObject player){
		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition(player);
	}
}
