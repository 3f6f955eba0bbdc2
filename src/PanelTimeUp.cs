/*
 * For riders not tagged as either beam, swaps to the flower panel, records the position, and adds
 * a time amount drawn from weighted parallel arrays.
 */
using UnityEngine;

public class PanelTimeUp : Panel {

	public float[] addTime;
	public float[] addTimeProbability;
	
	private void Start () {
		kind = KIND.TIME_UP;
	}
	
	public override void OnRidden ( GameObject player ) {
        if (player.tag != "BeamDokuro" && player.tag != "BeamFloor") {
            ReplaceToFlowerPanel();
            GetPanelPosition(player);
            LotteryPlusTime(player);
        }
	}

	/// <summary>
	/// Each probability is subtracted until the draw falls under one: a draw of 0.4 with {0.3,0.5}
	/// selects the second entry. If nothing is selected, AddTime gets 0.
	/// </summary>
	private void LotteryPlusTime(GameObject player) {
		float time = 0.0f;
		float random = Random.Range(0.0f, 1.0f);
		for (int i=0; i<addTimeProbability.Length; i++) {
			if (random < addTimeProbability[i]) {
				time = addTime[i];
				break;
			}
			random -= addTimeProbability[i];
		}
		player.GetComponent<PlayerControl>().AddTime(time);
	}
}
