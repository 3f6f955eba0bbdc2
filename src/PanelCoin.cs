/*
 * Coin panel. When ridden it shows a coin pop-up, plays the effect and turns into a flower. It
 * records the recovery position, then draws a coin amount to give the player. The draw walks a
 * probability array, paired by index with an array of coin counts.
 */
using UnityEngine;

public class PanelCoin : Panel {

	/// <summary>
	/// Paired by index with the probability array, so it must be at least as long as that array.
	/// </summary>
	public int[] gettableCoinCount;
	public float[] gettableCoinCountProbability;

	public GameObject prefabPopUpCoin;

	// Use this for initialization
	void Start () {
		kind = KIND.COIN;
	}

	override public void OnRidden(GameObject player){
		GameObject popup = Instantiate(prefabPopUpCoin, transform.position, Quaternion.identity) as GameObject;
		popup.transform.parent = transform.parent;

		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition(player);

		LotteryCoinCount(player);
	
	}

	void LotteryCoinCount(GameObject player){
		// いくつコインをあげるか抽選してコインを渡す
		int coin = 0;
		// With probabilities {0.5, 0.3, 0.2} and counts {1, 5, 10}, a roll of 0.65 drops to 0.15
		// after the first entry, which is below 0.3, so 5 coins are given. A roll past every entry
		// gives 0.
		float rndProbability = Random.Range(0.0f, 1.0f);
		for(int i=0; i<gettableCoinCountProbability.Length; i++){
			if(rndProbability < gettableCoinCountProbability[i]){
				coin = gettableCoinCount[i];
				break;
			}
			rndProbability -= gettableCoinCountProbability[i];
		}

		// Requires a PlayerControl on the rider and runs after the panel is queued for
		// destruction, which is possible because Destroy is deferred.
		player.GetComponent<PlayerControl>().GiveCoin(coin);
	}
}
