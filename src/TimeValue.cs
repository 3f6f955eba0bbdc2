/*
 * Runs the stage countdown. Start sets the limit from a stage default, a costume bonus and an
 * optional 30 second item, then clears that item choice. Each frame leftTime is the limit minus
 * elapsed time plus any added time, capped at 999.9, and shown as whole seconds and tenths.
 * Elapsed time grows only after StartGame, and Stop freezes it. Continue restarts the clock and
 * raises leftTime to 50 seconds if it is lower.
 */
using System;
using UnityEngine;

public class TimeValue : MonoBehaviour {
	public PictureNumber time_value_second = null;
	public PictureNumber time_value_third = null;

	private static readonly float MaxValue = 999.9f;
	private static readonly float MaxAddValue = 999.9f;
	private static readonly float MinAddValue = -MaxAddValue;
	private static readonly float RecoveryTimeAtContinue = 50.0f; /* 捨てマゲ終盤のチャット読み終わり時間 */

	public float march_time = 0.0f; // 経過時間
	public float leftTime = 0.0f;	// 描画用の時間：残り時間
	private float time_limit = 256.0f;

	private float itemHopupTimer = 30.0f;

	public	float change_time = 0.0f;
	private float get_time = 0.0f;	// 取得時間
	private float default_time = 0.0f;

	public PlayerControl playerControl = null;

	private TIME_TYPE time_type;

	public TimeAddDisplay timeAddDisplay = null;
	
	public static float timeValue = 0.0f;





	//**********************************************
	// Use this for initialization 
	//**********************************************
	void Start () {
		march_time = 0.0f;
		time_type = TIME_TYPE.STANDBY;
		get_time = 0.0f;
		change_time = 0.0f;
		int cuurentStageNumber = SaveManager.loadSelectedStageNumber ();
		// Stage 13 with the item timer selected gives 50 + costume time + 30; most stages start
		// from 120.
		if (cuurentStageNumber == 13) {
			default_time = 50.0f;
		} else if (cuurentStageNumber == 20) {
			default_time = 20.0f;
		} else if (cuurentStageNumber == 25) {
			default_time = 20.0f;
		} else if (cuurentStageNumber == 26) {
			default_time = 90.0f;
		} else {
			default_time = 120.0f;
		}
		if (SaveManager.loadGetSelectHopupTimer ()) {
			time_limit = default_time + SaveManager.loadCostumePowreTime () + itemHopupTimer;
		} else {
			time_limit = default_time + SaveManager.loadCostumePowreTime();
		}
		// The item choice is cleared as soon as it is read, so it counts for one play only.
		SaveManager.deletGetSelectHopupTimer ();
	}
	
	//**********************************************
	// Update is called once per frame
	//**********************************************
	void Update () {
		// STANDBY recomputes leftTime without counting time; STOP leaves both values as they are,
		// yet the display below is still refreshed.
		switch (time_type) {
		case TIME_TYPE.STANDBY:
			UpdateLeftTime ();
			break;
		case TIME_TYPE.START:
			UpdateLeftTime ();
			// Elapsed time stops growing once leftTime goes below zero.
			if (leftTime >= 0.0f) {
				float t = Time.deltaTime;
				if( t > float.MaxValue - march_time ) {
					march_time = float.MaxValue;
				} else {
					march_time += t;		
				}
			}
			break;
		case TIME_TYPE.STOP:
			break;
		}

		if (leftTime >= 0.0f) {
			time_value_second.SetValue ((int)Math.Truncate (leftTime));
			// leftTime 12.37 shows 12 and 3.
			time_value_third.SetValue ((int)((leftTime % 1.0) * 10.0));
		} else {
			time_value_second.SetValue (0);
			time_value_third.SetValue (0);
		}
	}
	
	public void StartGame() {
		time_type = TIME_TYPE.START;
	}
	public void Stop() {
		time_type = TIME_TYPE.STOP;
	}
	/// <summary>
	/// Added time goes straight into get_time with only a float-limit guard, and leftTime changes
	/// on the next UpdateLeftTime; only the shown amount is clamped to plus or minus 999.9 and
	/// truncated.
	/// </summary>
	public void AddTime( float time ) {
		if( time > float.MaxValue - get_time ) {
			get_time = float.MaxValue;
		} else {
			get_time += time;		
		}
		float adder = time;
		if( adder > MaxAddValue ) {
			adder = MaxAddValue;
		}
		if (adder < MinAddValue) {
			adder = MinAddValue;
		}
		timeAddDisplay.Show ((int)Math.Truncate(adder));
	}

	/* コンティニュー後に捨てマゲ終盤のチャット読み終わるまで時間停止 */
	public void Continue () {
		StartGame ();	/* 時間再開処理 */
		// leftTime 20 adds 30 to reach 50; leftTime -10 needs 60, added as 10 and then 50, so two
		// add notices are shown.
		if (leftTime < RecoveryTimeAtContinue) {

			float AddTimeValue = RecoveryTimeAtContinue - leftTime;	/* 回復時間を設定 */

			/* 捨てマゲ終盤のチャット読み終わり時間以上に回復させないような処理 */
			if (AddTimeValue > RecoveryTimeAtContinue) {
				AddTime (AddTimeValue - RecoveryTimeAtContinue);
				AddTime (RecoveryTimeAtContinue);
			} else {
				AddTime (AddTimeValue);
			}
			UpdateLeftTime ();	// PlayerControl の時間切れ判定が次の Update より先に読むため
		}
	}

	private void UpdateLeftTime () {
		float t = 0.0f;
		// Guards time_limit - march_time against going past the lowest float value.
		if( march_time > Mathf.Abs( float.MinValue + time_limit )  ) {
			t = float.MinValue;
		} else {
			t = time_limit - march_time;	
			// Written only on the normal branch, so it keeps its last value when the guard branch
			// is taken.
			timeValue = t;	/* ステージ最後の同メッセージパネルを出さるかに使う */
		}
		if( t < 0.0f ) {
			leftTime = t + get_time;	
		} else {
			if( get_time > float.MaxValue - t ) {
				leftTime = float.MaxValue;
			} else {
				leftTime = t + get_time;	
			}
		}
		
		if (leftTime > MaxValue) {
			leftTime = MaxValue;
		}
	}
}
