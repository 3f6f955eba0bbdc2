/*
 * Keeps a running coin total, capped at MaxValue, and mirrors it onto the sibling PictureNumber.
 */
using UnityEngine;


public class CoinDisplay : MonoBehaviour
{
	public static readonly int MaxValue = 9999999;

	public int coin { get; private set; }

	private PictureNumber currentCoinDisplay;
	
	// Use this for initialization
	void Start ()
	{
		coin = 0;
		currentCoinDisplay = GetComponent<PictureNumber>();
		currentCoinDisplay.SetValue(0);
	}

	public void AddCoin(int coin)
	{	
		// Written as a subtraction so the sum is never computed; at 9999990, adding 20 gives
		// 9999999-9999990 = 9 < 20, so the total clamps to MaxValue.
		if (MaxValue - this.coin < coin) {
			this.coin = MaxValue;
		} else {
			this.coin += coin;
		}

		currentCoinDisplay.SetValue(this.coin);
	}
}
