/*
 * Floor panel with two child objects, a skull and a floor. The one shown depends on the tag of the
 * object that touches it. The panel reports kind NORMAL and is never replaced or destroyed. It
 * only switches which child is active.
 */
using UnityEngine;

public class PanelBeam : Panel {
	GameObject dokuro;
	GameObject floor;

	// Use this for initialization
	void Start () {

		kind = KIND.NORMAL;
		// Both children must exist or Start throws; the skull starts hidden.
		dokuro = transform.FindChild("PanelBeamSkull").gameObject;
		floor = transform.FindChild("PanelBeamFloor").gameObject;

		dokuro.SetActive(false);
	}

	/// <summary>
	/// Only objects tagged BeamDokuro or BeamFloor change the panel; any other tag, including the
	/// player's, does nothing.
	/// </summary>
	override public void OnRidden(GameObject obj){
		//プレイヤーが触れた時ドクロパネルを出現させる
		if(obj.tag == "BeamDokuro" && obj.tag != "BeamFloor"){
			ReplaceToDokuroPanel();
		}

		if(obj.tag != "BeamDokuro" && obj.tag == "BeamFloor"){
			ReplaceToFloorPanel();
		}
	}

	//通常パネルを隠してドクロパネルに置き換える
	protected void ReplaceToDokuroPanel(){
		if(dokuro != null){
			floor.SetActive(false);
			dokuro.SetActive(true);
		}
	}

	//ドクロパネルを隠して通常パネルに置き換える
	protected void ReplaceToFloorPanel(){
		if(dokuro != null){
			floor.SetActive(true);
			dokuro.SetActive(false);
		}
	}
}
