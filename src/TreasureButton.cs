using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Controller of SceneTreasureBox, and the costume numbers. Start shows the draw that
/// LottelyTreasure saved after the goal (box colour, preview, prize); the OK button hands the
/// prize over for the played stage and returns to the world map.
/// </summary>
public class TreasureButton : MonoBehaviour {

	/// <summary>
	/// Costume numbers, in the order of CostumeChenge's model table and SaveManager's costume keys.
	/// </summary>
	public enum COSTUME{
		COSTUME_NUM_00,
		COSTUME_NUM_01,	// 初期衣装
		COSTUME_NUM_02,
		COSTUME_NUM_03,
		COSTUME_NUM_04,
		COSTUME_NUM_05,
		COSTUME_NUM_06,
		COSTUME_NUM_07,
		COSTUME_NUM_08,
		COSTUME_NUM_09,
		COSTUME_NUM_10,
		COSTUME_NUM_11,
		COSTUME_NUM_12,
		COSTUME_NUM_13,
		COSTUME_NUM_14,
		COSTUME_NUM_15,
		COSTUME_NUM_16,
		COSTUME_NUM_17,
		COSTUME_NUM_18,
		COSTUME_NUM_19,
		COSTUME_NUM_20,
		COSTUME_NUM_21,
		COSTUME_NUM_22,
		COSTUME_NUM_23,
		COSTUME_NUM_24,
		COSTUME_NUM_25,
	}

	/// <summary>
	/// Costume won in the treasure box of each stage (index = stage 1..30, index 0 unused).
	/// Costumes 00 and 01 are the default ones, which a costume reset keeps; 17, 20 and 22 are the
	/// region-complete rewards of the dress box (stages 11-20, 1-10, 21-30) and 25 is the room's
	/// first-visit gift. The other twenty (02-16, 18, 19, 21, 23, 24) are the stage prizes: stages
	/// 1-20 get them in order, and stages 21-30 repeat the first ten.
	/// </summary>
	public static int[] stageGetCostumeTable = new int[]{
		0,
		2,	3,	4,	5,	6,	7,	8,	9,	10,	11,	//stage 1-10
		12,	13,	14,	15,	16,	18,	19,	21,	23,	24,	//stage 11-20
		2,	3,	4,	5,	6,	7,	8,	9,	10,	11,	//stage 21-30
	};

	public Image boxImage;
	public Sprite[] boxSprites;			// 箱の色 (LottelyTreasure の色番号順)
	public Image yokokuImage;
	public Sprite[] yokokuSprites;		// 予告なし、金、銀、白金、スゴイ
	public Image prizeImage;
	public Sprite[] expendItemSprites;	// ドリンク、タイマー、スタンド、コインワールド
	public PictureNumber coinNumber;	// 追加コインの枚数

	int stageNumber;
	int itemKind;

	void Start () {
		stageNumber = SaveManager.loadSelectedStageNumber ();
		itemKind = SaveManager.loadItemKind ();

		boxImage.sprite = boxSprites [SaveManager.loadBoxColor ()];
		yokokuImage.sprite = yokokuSprites [SaveManager.loadYokokuKind ()];
		coinNumber.SetValue (SaveManager.loadGetCoinNum ());
		coinNumber.gameObject.SetActive (itemKind == 3);

		// 景品の絵：0..2 はそのステージのアイテム (ランク1..3)、4 は消費アイテム、5 はそのステージの衣装
		string path = null;
		if (itemKind <= 2) {
			path = "Treasure/takarabako_item_" + stageNumber + "_0" + (itemKind + 1);
		} else if (itemKind == 4) {
			prizeImage.sprite = expendItemSprites [SaveManager.loadLotExpendItem ()];
		} else if (itemKind == 5) {
			path = "CostumeIcon/room_costume_icon_" + stageGetCostumeTable [stageNumber];
		}
		if (path != null) {
			prizeImage.sprite = Resources.LoadAll<Sprite> (path) [0];
		}
	}

	/// <summary>
	/// Hands the prize over: kinds 0..2 give that item rank of the played stage and kind 5 the
	/// stage's costume; coins (3) and consumables (4) were already paid by the lottery.
	/// </summary>
	public void OnClickOKButton () {
		if (itemKind <= 2) {
			SaveManager.saveGetItemKind (stageNumber, itemKind);
		} else if (itemKind == 5) {
			SaveManager.saveGetCostume (stageGetCostumeTable [stageNumber]);
		}
		ServerSynchronizer.Save ();

		NowLoadingSimple.Show ();
		Application.LoadLevel ("SceneWorld");
	}
}
