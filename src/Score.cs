/*
 * Keeps three running totals, each capped at 999999999: the whole score, the part earned from
 * combos and the part earned from coins. AdjustScore adds a tiered amount for a combo count plus a
 * table bonus on every fifth combo, which is also passed to MaxComboCount. AddScorePointByCoin
 * adds ten points per coin, and both refresh the displayed score.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	PictureNumber scoreValueDisplay;
	private static readonly int MaxValue = 999999999;
	/// <summary>
	/// Indexed by comboCount / 5, so index 17 matches combo 85; longer combos reuse the last value.
	/// </summary>
	private int[] ScoreComboTable = new int[] {
		0	/*0*/, 200	/*1*/, 500	/*2*/,
		1000/*3*/, 1500	/*4*/, 2000	/*5*/,
		2500/*6*/, 3000	/*7*/, 3500	/*8*/,
		4000/*9*/, 8000	/*10*/, 10000	/*11*/,
		12000/*12*/,17000	/*13*/,23000	/*14*/,
		28000/*15*/,33000	/*16*/,38000	/*17*/,
	};
	
	/*********************************/
	private MaxComboCount maxComboCount = null;
	public int now_score = 0;
	public int now_score_combo = 0;
	public int now_score_coin = 0;
	
	//**********************************************
	// Use this for initialization 
	//**********************************************
	void Start () {
		now_score = 0;
		now_score_coin = 0;
		now_score_combo = 0;
		scoreValueDisplay = GetComponent<PictureNumber> ();
		scoreValueDisplay.SetValue(0);
		maxComboCount = FindObjectOfType<MaxComboCount> ();
	}
	
	public void AdjustScore(int comboCount) {
		var add = 0;		
		if (comboCount <= 0) {
			add = 0;
		} else if (comboCount <= 10) {
			add = 200;
		} else if (comboCount <= 20) {
			add = 400;
		} else if (comboCount <= 30) {
			add = 600;
		} else if (comboCount <= 40) {
			add = 800;
		} else if (comboCount <= 50) {
			add = 1000;
		} else if (comboCount <= 60) {
			add = 2000;
		} else if (comboCount <= 70) {
			add = 4000;
		} else if (comboCount <= 80) {
			add = 6000;
		} else if (comboCount <= 90) {
			add = 10000;
		} else if (comboCount <= 100) {
			add = 20000;
		} else {
			add = 50000;
		}
		AddScore (add);
		AddScoreCombo(add);
		
		// Combo 15 adds the 11 to 20 tier's 400, then table entry 3, 1000, for 1400 in all.
		if (comboCount > 0 && comboCount % 5 == 0) {
			if(comboCount <= 85){
				add = ScoreComboTable[comboCount/5];
			} else if(comboCount > 85){
				add = 38000;
			}
			AddScore (add);
			AddScoreCombo(add);
			maxComboCount.AddComboScore(add);
		}
		scoreValueDisplay.SetValue(now_score);
	}
	
	public void AddScorePointByCoin ( int coin ) {
		int add = 0;
		// Coin counts above 99999999 would overflow coin * 10, so the cap is added instead and
		// AddScore clamps the total.
		if (coin > MaxValue / 10) {
			add = MaxValue;
		} else {
			add = coin * 10;
		}
		AddScore (add);
		scoreValueDisplay.SetValue (now_score);
		AddScoreCoin(add);
	}
		
	private void AddScore( int addScore ) {
		// Comparing with the remaining room instead of adding first keeps the sum from overflowing
		// int.
		if ( addScore > MaxValue - now_score ) {
			now_score = MaxValue;
		} else {
			now_score += addScore;
		}
	}
	private void AddScoreCombo( int addScoreCombo ) {
		if ( addScoreCombo > MaxValue - now_score_combo ) {
			now_score_combo = MaxValue;
		} else {
			now_score_combo += addScoreCombo;
		}
	}
	private void AddScoreCoin( int addScoreCoin ) {
		if ( addScoreCoin > MaxValue - now_score_coin ) {
			now_score_coin = MaxValue;
		} else {
			now_score_coin += addScoreCoin;
		}
	}
}
