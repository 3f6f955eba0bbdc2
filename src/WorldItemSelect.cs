/*
 * Lets the player pick at most one carried item before a stage and publishes the choice in the
 * static itemKind, which StageSelectDialog's start buttons read to save and spend the item. Each
 * item button toggles its own item: it checks that slot, clears the others, and resizes and swaps
 * the info image, or on a second tap returns to none. Items with zero stock get a black cover in
 * Start, and their buttons do nothing. Start and OnClickClosedButton both reset the selection to
 * none.
 */
using UnityEngine;

public class WorldItemSelect : MonoBehaviour {

	public GameObject[] checkObj;
	public GameObject[] worldItemBlackBeltObj;

	public GameObject itemInfoObj;
	private RectTransform itemInfoSize;
	private UnityEngine.UI.Image itemInfoImage;
	public UnityEngine.Sprite[] itemInfoSprite;

	/// <summary>
	/// The values are the kinds StageSelectDialog acts on and also index itemInfoSprite, so that
	/// array needs at least five sprites, with sprite 0 shown when nothing is selected.
	/// </summary>
	public enum SELECT_ITEM_KIND
	{
		NON = 0,
		T_DRINK = 1,
		HOPUP_TIMER = 2,
		STAND = 3,
		COIN_WORLD = 4
	}
	/// <summary>
	/// Static, so the stage dialog reads it without a reference; it keeps its value until Start or
	/// the close button resets it.
	/// </summary>
	public static int itemKind;

	/// <summary>
	/// One flag per item, true while that item is the current choice; the flag decides whether the
	/// next tap on that button selects the item or clears it.
	/// </summary>
	private static bool isItemCheck00;
	private static bool isItemCheck01;
	private static bool isItemCheck02;
	private static bool isItemCheck03;


	void Start ()
	{
		itemInfoImage = itemInfoObj.GetComponent<UnityEngine.UI.Image> ();
		itemInfoSize = itemInfoObj.GetComponent<RectTransform> ();
		// 314 is the width used whenever no item is selected; choosing an item sets that item's
		// own width.
		itemInfoSize.sizeDelta = new Vector2 (314f, 32f);
		itemInfoImage.sprite = itemInfoSprite[0];
		itemKind = (int)SELECT_ITEM_KIND.NON;

		//SelectStageItemInit呼び出し
		SelectStageItemInit();

		isItemCheck00 = false;
		isItemCheck01 = false;
		isItemCheck02 = false;
		isItemCheck03 = false;

	}

	/// <summary>
	/// worldItemBlackBeltObj and checkObj share one order, T drink, hop-up timer, stand, coin
	/// world, matching kinds 1–4.
	/// </summary>
	private void SelectStageItemInit(){
		if (SaveManager.loadUpTDrink () == 0) {
			worldItemBlackBeltObj [0].SetActive (true);
		} else {
			worldItemBlackBeltObj [0].SetActive (false);
		}
		if (SaveManager.loadHopupTimer () == 0) {
			worldItemBlackBeltObj [1].SetActive (true);
		} else {
			worldItemBlackBeltObj [1].SetActive (false);
		}
		if (SaveManager.loadStand () == 0) {
			worldItemBlackBeltObj [2].SetActive (true);
		} else {
			worldItemBlackBeltObj [2].SetActive (false);
		}
		if (SaveManager.loadCoinWorld () == 0) {
			worldItemBlackBeltObj [3].SetActive (true);
		} else {
			worldItemBlackBeltObj [3].SetActive (false);
		}
	}

	void FixedUpdate ()
	{
			
	}

	public void OnClickItemTDrinkButton(){

		// Example: with T drink selected, tapping the timer sets kind 2 and clears isItemCheck00,
		// so a later T drink tap selects it again instead of clearing; tapping the timer twice
		// returns to kind 0.
		if (SaveManager.loadUpTDrink () > 0) {
			if (isItemCheck00 == false) {
				checkObj [0].SetActive (true);
				checkObj [1].SetActive (false);
				checkObj [2].SetActive (false);
				checkObj [3].SetActive (false);
				itemKind = (int)SELECT_ITEM_KIND.T_DRINK;
				isItemCheck00 = true;
				isItemCheck01 = false;
				isItemCheck02 = false;
				isItemCheck03 = false;
				//300→322　+22するとアドレスサイズの丁度いい感じのサイズになった。
				itemInfoSize.sizeDelta = new Vector2 (322f, 32f);
			} else {
				// Clearing hides only this item's check mark, because selecting it already hid the
				// others.
				itemInfoSize.sizeDelta = new Vector2 (314f, 32f);
				checkObj [0].SetActive (false);
				itemKind = (int)SELECT_ITEM_KIND.NON;
				isItemCheck00 = false;
			}
			// Runs in both branches and shows sprite 1 for this item, or sprite 0 after clearing.
			itemInfoImage.sprite = itemInfoSprite [itemKind];
		}
	}

	public void OnClickItemUpTimerButton(){
		if (SaveManager.loadHopupTimer () > 0) {
			if (isItemCheck01 == false) {
				checkObj [0].SetActive (false);
				checkObj [1].SetActive (true);
				checkObj [2].SetActive (false);
				checkObj [3].SetActive (false);
				itemKind = (int)SELECT_ITEM_KIND.HOPUP_TIMER;
				isItemCheck01 = true;
				isItemCheck00 = false;
				isItemCheck02 = false;
				isItemCheck03 = false;
				itemInfoSize.sizeDelta = new Vector2 (202f, 32f);
			} else {
				itemInfoSize.sizeDelta = new Vector2 (314f, 32f);
				checkObj [1].SetActive (false);
				itemKind = (int)SELECT_ITEM_KIND.NON;
				isItemCheck01 = false;
			}
			itemInfoImage.sprite = itemInfoSprite [itemKind];
		}
	}

	public void OnClickItemStandButton(){
		if (SaveManager.loadStand () > 0) {
			if (isItemCheck02 == false) {
				checkObj [0].SetActive (false);
				checkObj [1].SetActive (false);
				checkObj [2].SetActive (true);
				checkObj [3].SetActive (false);
				itemKind = (int)SELECT_ITEM_KIND.STAND;
				isItemCheck02 = true;
				isItemCheck00 = false;
				isItemCheck01 = false;
				isItemCheck03 = false;
				itemInfoSize.sizeDelta = new Vector2 (422f, 32f);
			} else {
				itemInfoSize.sizeDelta = new Vector2 (314f, 32f);
				checkObj [2].SetActive (false);	
				itemKind = (int)SELECT_ITEM_KIND.NON;
				isItemCheck02 = false;
			}
			itemInfoImage.sprite = itemInfoSprite [itemKind];
		}
	}

	public void OnClickItemCoinWorldButton(){
		if (SaveManager.loadCoinWorld () > 0) {
			if (isItemCheck03 == false) {
				checkObj [0].SetActive (false);
				checkObj [1].SetActive (false);
				checkObj [2].SetActive (false);
				checkObj [3].SetActive (true);
				itemKind = (int)SELECT_ITEM_KIND.COIN_WORLD;
				isItemCheck03 = true;
				isItemCheck00 = false;
				isItemCheck01 = false;
				isItemCheck02 = false;
				itemInfoSize.sizeDelta = new Vector2 (360f, 32f);
			} else {
				itemInfoSize.sizeDelta = new Vector2 (314f, 32f);
				checkObj [3].SetActive (false);
				itemKind = (int)SELECT_ITEM_KIND.NON;
				isItemCheck03 = false;
			}
			itemInfoImage.sprite = itemInfoSprite [itemKind];
		}
	}

	/// <summary>
	/// Unlike Start, this does not recheck stock or refresh the black covers.
	/// </summary>
	public void OnClickClosedButton(){
		checkObj [0].SetActive (false);
		checkObj [1].SetActive (false);
		checkObj [2].SetActive (false);
		checkObj [3].SetActive (false);
		itemKind = (int)SELECT_ITEM_KIND.NON;
		itemInfoSize.sizeDelta = new Vector2 (314f, 32f);
		itemInfoImage.sprite = itemInfoSprite [itemKind];
		isItemCheck03 = false;
		isItemCheck00 = false;
		isItemCheck01 = false;
		isItemCheck02 = false;
	}
}
