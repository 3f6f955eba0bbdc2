/*
 * Marks the panel as BROOM; riding it plays the effect, turns it into a flower and records the
 * recovery position.
 */
using UnityEngine;

public class PanelBroom : Panel {

	// Use this for initialization
	void Start () {
		kind = KIND.BROOM;
	}

	override public void OnRidden(GameObject player){
		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition(player);
	}
}
