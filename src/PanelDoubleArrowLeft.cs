/*
 * Marks the panel as ARROW_DOUBLE_LEFT; riding it turns it into a flower and records the recovery
 * position, with no particle effect.
 */
using UnityEngine;

public class PanelDoubleArrowLeft : Panel {

	// Use this for initialization
	void Start () {
		kind = KIND.ARROW_DOUBLE_LEFT;
	}

	override public void OnRidden(GameObject player){
		ReplaceToFlowerPanel();
		GetPanelPosition(player);
	}
}
