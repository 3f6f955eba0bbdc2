/*
 * A start-kind panel that records the position of any rider not tagged as a beam.
 */
using UnityEngine;

public class PanelStart : Panel {
	
	private void Start () {
		kind = KIND.START;
	}
	
	public override void OnRidden ( GameObject player ) {
        if (!player.CompareTag("BeamDokuro") && !player.CompareTag("BeamFloor")) {
            GetPanelPosition(player);
        }
    }
}
