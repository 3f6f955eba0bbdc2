/*
 * Skull panel of kind DOKURO. It reacts like an arrow panel but ignores objects tagged BeamDokuro
 * or BeamFloor, so those tags do not trigger the flower swap.
 */
using UnityEngine;

public class PanelDokuro : Panel {

	// Use this for initialization
	void Start () {
		kind = KIND.DOKURO;
	}

	override public void OnRidden(GameObject player){
		if(player.tag != "BeamDokuro" && player.tag != "BeamFloor"){
			PlayEffect();
			ReplaceToFlowerPanel();
			GetPanelPosition(player);
		}
	}
}
