/*
 * Spawns with its collider off, turns it on after 0.25 s, and 0.05 s later swaps itself for an
 * instance of the serialized panel, placed under the same parent. Riders not tagged as either beam
 * get their position recorded in between.
 */
using UnityEngine;
using System.Collections;

public class PanelFlower : Panel {
	
	[SerializeField] private Panel panelOfAfterFlowering;
	
	private void Start () {
		kind = KIND.NORMAL;
		GetComponent<Collider>().enabled = false;
		StartCoroutine(Flowering());
	}
	
	public override void OnRidden ( GameObject player ) {
		if(player.tag != "BeamDokuro" && player.tag != "BeamFloor") {
            GetPanelPosition ( player );
		}
	}
	
	private IEnumerator Flowering () {
		yield return new WaitForSeconds ( 0.25f );
		GetComponent<Collider>().enabled = true;
		yield return new WaitForSeconds ( 0.05f );
		ReplaceToPanelAfterFlowering ();
	}
	
	private void ReplaceToPanelAfterFlowering () {
		// With no replacement set, this panel stays with its collider enabled.
		if ( panelOfAfterFlowering != null ) {
			GameObject go = Instantiate ( panelOfAfterFlowering.gameObject, gameObject.transform.position, Quaternion.identity ) as GameObject;
			go.transform.parent = transform.parent;
			go.transform.localRotation = Quaternion.identity;
			Destroy (gameObject);
		}
	}
	
}
