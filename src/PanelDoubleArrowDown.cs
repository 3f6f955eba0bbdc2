/*
 * Marks the panel as ARROW_DOUBLE_DOWN; riding it turns it into a flower and records the recovery
 * position, with no particle effect.
 */
using UnityEngine;

public class PanelDoubleArrowDown : Panel {

	// Use this for initialization
	void Start () {
		kind = KIND.ARROW_DOUBLE_DOWN;
	}

	override public void OnRidden(GameObject player){
		ReplaceToFlowerPanel();
		GetPanelPosition(player);
	}
}
