/*
 * Marks the panel as ARROW_DOUBLE_UP. Riding it turns it into a flower and records the recovery
 * position. Objects tagged BeamDokuro or BeamFloor are skipped.
 */
using UnityEngine;

public class PanelDoubleArrowUp : Panel {

	// Use this for initialization
	void Start () {
		kind = KIND.ARROW_DOUBLE_UP;
	}

	override public void OnRidden(GameObject player){
		//ビーム使用中は反応しない
		if(player.tag != "BeamDokuro" && player.tag != "BeamFloor"){
			ReplaceToFlowerPanel();
			GetPanelPosition(player);
		}
	}
}
