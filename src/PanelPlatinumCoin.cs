/*
 * On any rider, pops up a coin model, plays the effect, swaps to the flower panel, records the
 * position, and then draws a coin count to give the rider.
 */
using UnityEngine;

public class PanelPlatinumCoin : Panel {
    public int[] gettableCoinCount;
    public float[] gettableCoinCountProbability;
    public GameObject prefabPopUpCoin;
    
    private void Start () {
        kind = KIND.PLATINM_COIN;
    }
    
    public override void OnRidden ( GameObject player ) {
        GameObject popup = Instantiate ( prefabPopUpCoin, transform.position, Quaternion.identity ) as GameObject;
        popup.transform.parent = transform.parent;
        PlayEffect();
        ReplaceToFlowerPanel();
        GetPanelPosition(player);
        LotteryCoinCount(player);
    }

    /// <summary>
    /// This is a cumulative draw over two parallel arrays. With probabilities {0.5,0.3,0.2}, counts
    /// {1,3,5} and a draw of 0.6, the first entry fails, the remainder is 0.1, which is under 0.3,
    /// so the count is 3. If no entry catches the draw, the rider gets 0.
    /// </summary>
    private void LotteryCoinCount(GameObject player) {
        int count = 0;
        float random = Random.Range(0.0f, 1.0f);
        for (int i = 0; i < gettableCoinCountProbability.Length; i++) {
            if (random < gettableCoinCountProbability[i]) {
                count = gettableCoinCount[i];
                break;
            }
            random -= gettableCoinCountProbability[i];
        }
        player.GetComponent<PlayerControl>().GiveCoin(count);
    }
}
