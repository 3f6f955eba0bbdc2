/*
 * Draws a treasure-box reward in stages, each using a roll from 0 to 1 walked down a probability
 * table. The box color comes from the player's rank. The item kind comes from the box color and
 * the stage's item progress. The preview kind comes from the item kind. If the item is a coin
 * bonus or an expendable item, an extra draw follows. Results go into shared static fields and are
 * saved through SaveManager. The stages must run in the order LottlyManager uses, since each reads
 * the result of the one before.
 */
using UnityEngine;


public class LottelyTreasure : MonoBehaviour {


	public enum ITEM_RANK{
		ITEM_RANK_ONE,
		ITEM_RANK_TWO,
		ITEM_RANK_THREE,
		ITEM_RANK_MAX,	// アイテム種類数
	}
	/// <summary>
	/// These results are static, so every instance shares them; Initialize resets the first five
	/// but leaves resultCoinKind and resultExpendItem from the previous draw.
	/// </summary>
	static float lotNumBoxColor;
	static float lotNumItemKind;
	static float lotNumYokokuKind;
	static int resultBoxColor;
	static int resultItemKind;
	static int resultCoinKind;
	static int resultExpendItem;

	//箱の色確率
	float[,] lotBoxTextureTable = new float[,]{
		{ 0.400f, 0.300f, 0.300f},//bronze
		{ 0.900f, 0.090f, 0.010f},//gold
		{ 0.800f, 0.190f, 0.010f},//sillver
		{ 0.600f, 0.380f, 0.020f},//platinum
		{ 0.200f, 0.700f, 0.100f},//thebestPlus
		{ 0.000f, 0.300f, 0.700f},//thebestPlusPlus
	};

	public int lotCurrentRank = 0;

	//Bronzeアイテム確率
	float[,] lotItemTable = new float[,]{
		{ 0.450f, 0.250f, 0.020f, 0.200f, 0.070f, 0.010f },//bronze
		{ 0.220f, 0.400f, 0.050f, 0.200f, 0.110f, 0.020f },//gold
		{ 0.000f, 0.400f, 0.100f, 0.200f, 0.250f, 0.050f },//sillver
	};
	//Silverアイテム確率
	float[,] lotItemTableTwo = new float[,]{
		{ 0.000f, 0.250f, 0.020f, 0.650f, 0.070f, 0.010f },//bronze
		{ 0.000f, 0.400f, 0.050f, 0.420f, 0.110f, 0.020f },//gold
		{ 0.000f, 0.400f, 0.100f, 0.200f, 0.250f, 0.050f },//sillver
	};
	//Goldアイテム確率
	float[,] lotItemTableThree = new float[,]{
		{ 0.000f, 0.000f, 0.020f, 0.900f, 0.070f, 0.010f },//bronze
		{ 0.000f, 0.000f, 0.050f, 0.820f, 0.110f, 0.020f },//gold
		{ 0.000f, 0.000f, 0.100f, 0.600f, 0.250f, 0.050f },//sillver
	};
	//Platinumアイテム確率
	float[,] lotItemTableFour = new float[,]{
		{ 0.000f, 0.000f, 0.000f, 0.920f, 0.070f, 0.010f },//bronze//1000コイン当たらない
		{ 0.000f, 0.000f, 0.000f, 0.870f, 0.110f, 0.020f },//gold
		{ 0.000f, 0.000f, 0.000f, 0.700f, 0.250f, 0.050f },//sillver
	};

	//予告確率
	float[,] lotYokokuTable = new float[,]{
		{ 0.800f, 0.500f, 0.200f, 0.600f, 0.600f, 0.100f },//予告なし
		{ 0.100f, 0.200f, 0.200f, 0.150f, 0.150f, 0.100f },//金の予告
		{ 0.100f, 0.250f, 0.300f, 0.150f, 0.150f, 0.200f },//銀の予告
		{ 0.000f, 0.050f, 0.200f, 0.050f, 0.500f, 0.300f },//白金の予告
		{ 0.000f, 0.000f, 0.100f, 0.050f, 0.500f, 0.300f },//スゴイ予告
	};

	//2000コイン追加のためコイン量停数
	int[,] lotCoinTable = new int[,]{
		{ 100, 1000 },
		{ 100, 1000 },
		{ 115, 1150 },//115
		{ 130, 1300 },//130
		{ 145, 1450 },//145
		{ 160, 1600 },//160
		{ 175, 1750 },
		{ 190, 1900 },
		{ 205, 2050 },
		{ 220, 2200 },
		{ 235, 2350 },
		{ 250, 2500 },
		{ 265, 2650 },
		{ 280, 2800 },
		{ 295, 2950 },
		{ 310, 3100 },
		{ 325, 3250 },
		{ 340, 3400 },
		{ 355, 3550 },
		{ 370, 3700 },
		{ 385, 3850 },
		{ 400, 4000 },
		{ 415, 4150 },
		{ 430, 4300 },
		{ 445, 4450 },
		{ 460, 4600 },
		{ 475, 4750 },
		{ 480, 4900 },
		{ 505, 5050 },
		{ 520, 5200 },
		{ 535, 5350 },
	};


	/// <summary>
	///  Lottlies the manager.
	/// </summary>
	public void LottlyManager(){
		//フィールドの初期化
		Initialize();
		//箱の色確率の抽選
		LottlyBoxColor();
		//アイテムの種類の抽選
		LottlyItemKind();
		//予告の種類の抽選
		LottlyYokokuKind();
		//結果が追加コインだった場合の処理
		if( resultItemKind == 3 ){
			// Item kind 3 pays coins and kind 4 grants an expendable item; the other kinds need no
			// extra draw here.
			LottlyCoinKind();
		}else if( resultItemKind == 4 ){
			LottlyExpendItemKind();
		}
	}

	/// <summary>
	///  Initialize this instance.（開始初期化）
	/// </summary>
	public void Initialize(){
		lotNumBoxColor = 0.0f;
		lotNumItemKind = 0.0f;
		lotNumYokokuKind = 0.0f;
		resultBoxColor = 0;
		resultItemKind = 0;
	}

	/// <summary>
	/// 箱の色確率　抽選。
	/// </summary>
	public void LottlyBoxColor(){
		// The rank indexes a table row, so it must be between 0 and 5 or the lookup throws.
		lotCurrentRank = (int)GameMain.currentRank;
		//確率テーブルのすべての要素から１つ選ぶ。

		//初期化
		resultBoxColor = 0;
		//箱の色確率抽選(0.0f~1.0fで抽選)
		lotNumBoxColor = Random.Range(0.0f, 1.00f);
		//箱確率抽選ループ()
		for(int index = 0; index <= 2; index++){
			//補正後
			if( lotNumBoxColor < lotBoxTextureTable[lotCurrentRank, index]){

				// Walks the cumulative table. With rank 0, a roll of 0.55 is not below 0.4, drops
				// to 0.15, then is below 0.3, so color 1 is saved. A roll that passes all three
				// entries, such as exactly 1.0, saves nothing and leaves the color at 0.
				SaveManager.saveBoxColor(index);

				resultBoxColor = index;
				break;
			}
			//箱確率（数値から確率抽選後の数値引いてく）
			lotNumBoxColor -= lotBoxTextureTable[lotCurrentRank, index];
		}
	}

	/// <summary>
	/// アイテムの種類確率　抽選
	/// </summary>
	public void LottlyItemKind(){

		//アイテム確率抽選(0.0f~1.0fで抽選)
		lotNumItemKind = Random.Range(0.0f, 1.00f);
		//初期化
		resultItemKind = 0;

		//アイテムテーブル　選択処理
		SelectLotItemTable();
	}
	/// <summary>
	/// value that is Item value is refer.(アイテムテーブルチェック)
	/// </summary>
	public void SelectLotItemTable(){
		//現在のステージ番号取得
		int currentStageNum = SaveManager.loadSelectedStageNumber();






		//もし白金アイテムの獲得状況（スタンドまで手に入れてたら）
		if(SaveManager.loadGetItemKind(currentStageNum, 2)){
			//アイテム抽選ループ()(value that is refer is Platinum item table.)
			for(int index = 0; index <= 5; index++){
				//補正後
				if(lotNumItemKind < lotItemTableFour [resultBoxColor, index]){
					// Tables are tried from the highest progress flag down. The first stage flag
					// that is set picks the table, so later flags are never checked once one
					// matches.
					SaveManager.saveItemKind(index);
					resultItemKind = index;
					break;
				}
				lotNumItemKind -= lotItemTableFour [resultBoxColor, index];

			}
			//そうでなくもし銀の獲得状況（時速up取り終わっていたら）
		}else if(SaveManager.loadGetItemKind(currentStageNum, 1)){

			//アイテム抽選ループ(テーブル)
			for(int index = 0; index <= 5; index++){
				//補正後
				if(lotNumItemKind < lotItemTableThree [resultBoxColor, index]){
				
					SaveManager.saveItemKind(index);

					resultItemKind = index;
					break;
				}
				lotNumItemKind -= lotItemTableThree [resultBoxColor, index];

			}
			//そうでなくもし金の獲得状況（ドリンク取り終わっていたら）
		}else if(SaveManager.loadGetItemKind(currentStageNum, 0)){

			//アイテム抽選ループ(テーブル)
			for(int index = 0; index <= 5; index++){
				//補正後
				if(lotNumItemKind < lotItemTableTwo [resultBoxColor, index]){
					
					SaveManager.saveItemKind(index);

					resultItemKind = index;
					break;
				}
				lotNumItemKind -= lotItemTableTwo [resultBoxColor, index];

			}
			//なんでもなければそのままコイン確率
		}else{

			//アイテム抽選ループ()
			for(int index = 0; index <= 5; index++){
				//補正後
				if(lotNumItemKind < lotItemTable [resultBoxColor, index]){
					
					SaveManager.saveItemKind(index);

					resultItemKind = index;
					break;
				}
				lotNumItemKind -= lotItemTable [resultBoxColor, index];

			}

		}
	}
	/// <summary>
	/// 予告（演出）確率　抽出　
	/// </summary>
	public void LottlyYokokuKind(){

		//予告確率抽選(0.0f~1.0fで抽選)
		lotNumYokokuKind = Random.Range(0.0f, 1.00f);
	
		//予告確率抽選ループ
		for(int index = 0; index < 5 ; index++){

			//補正後
			if(lotNumYokokuKind < lotYokokuTable[index, resultItemKind]){
				// Saves the row index as the preview kind. As with the other loops, a roll past
				// every entry saves nothing.
				SaveManager.saveYokokuKind(index);

				break;
			}
			//予告確率（数値から確率抽選後の数値引いてく）
			lotNumYokokuKind -= lotYokokuTable[index, resultItemKind];
		}

	}
	/// <summary>
	/// コイン確率　抽選
	/// </summary>
	public void LottlyCoinKind(){
		//現在のステージ
		int currentStageNum = SaveManager.loadSelectedStageNumber();
		//最大コイン量の抽選
		resultCoinKind = Random.Range(lotCoinTable[currentStageNum, 0], lotCoinTable[currentStageNum, 1]);

		// Integer Random.Range excludes its upper bound, so stage 0 gives 100 to 999 coins. A
		// stage number outside 0 to 30 throws.
		SaveManager.addCoinCount (resultCoinKind);
		SaveManager.saveGetCoinNum (resultCoinKind);//宝箱のコイン取得欄

	}

	/// <summary>
	/// 消費アイテム種類の抽選.
	/// </summary>
	public void LottlyExpendItemKind(){
		//消費アイテムの種類の抽選
		resultExpendItem = Random.Range (0, 4);

		// Random.Range(0, 4) yields 0 to 3, so each value has a case and the default branch is not
		// reached.
		switch(resultExpendItem){
		case 0:
			//速度アップドリンクを獲得する
			SaveManager.saveGetUpTDrink ();
			break;
		case 1:
			//タイマーを獲得する
			SaveManager.saveGetHopupTimer ();
			break;
		case 2:
			//消費アイテム取得状況
			SaveManager.saveGetStand ();
			break;
		case 3:
			//コインワールドに行けるようにする
			SaveManager.saveGetCoinWorld ();
		
			break;
		default:
			break;

		}

		// Saved after the switch so the screen can show which of the four was granted.
		SaveManager.saveLotExpendItem (resultExpendItem);
	}



}
