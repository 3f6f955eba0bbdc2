/*
 * On any rider, beams included, swaps to the flower panel, records the position, and gives the
 * rider a time amount drawn from weighted parallel arrays.
 */
using UnityEngine;

public class PanelTimeDown : Panel {

	public float[] addTime;
	public float[] addTimeProbability;
	
	private void Start () {
		kind = KIND.TIME_DOWN;
	}
	
	public override void OnRidden ( GameObject player ) {
		ReplaceToFlowerPanel();
		GetPanelPosition ( player );
		LotteryMinusTime(player);
	}

	/// <summary>
	/// The draw is cumulative: probabilities {0.7,0.3} with a draw of 0.8 select the second entry.
	/// If none is selected, AddTime gets 0.
	/// </summary>
	private void LotteryMinusTime(GameObject player) {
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
