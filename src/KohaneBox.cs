/*
 * Drives a treasure collection screen for 30 stages plus three costume rewards. Start fills every
 * stage card from the saved item ranks, then checks each group of ten stages for rank-three items
 * in all ten, which shows an unlock button, relocks an owned costume or leaves it open. An unlock
 * handler saves the costume, plays a particle and a two-clip voice, then asks ServerSynchronizer
 * to save. Other buttons grant one rank for every stage or wipe item data, then rerun the same
 * refresh steps, and page buttons swap panels or load the room scene. BoxVioce plays the same kind
 * of two-clip voice on its own AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Plays costumeOpenVoice01, waits two seconds, then plays costumeOpenVoice02 on the AudioSource of
/// its own GameObject.
/// </summary>
public class BoxVioce : MonoBehaviour{
	/// <summary>
	/// Assigned in PlayVoiceCostumeOpen and read by PlayVoice, so the coroutine has to start after
	/// that lookup.
	/// </summary>
	AudioSource voiceAudioSouce;
	
	public AudioClip costumeOpenVoice01;
	public AudioClip costumeOpenVoice02;

	void Start () {

	}
	
	public void PlayVoiceCostumeOpen () {	
		//音を鳴らす
		voiceAudioSouce = this.gameObject.GetComponent<AudioSource>();
		// The coroutine is started by its name string, so Unity finds PlayVoice at run time and a
		// rename is not caught by the compiler.
		StartCoroutine ("PlayVoice");
	}

	IEnumerator PlayVoice () {
		voiceAudioSouce.clip = costumeOpenVoice01;
		voiceAudioSouce.Play ();
		// Both clips use the same source, so assigning the second clip and calling Play cuts off
		// the first if it runs longer than the wait.
		yield return new WaitForSeconds (2.0f);
		voiceAudioSouce.clip = costumeOpenVoice02;
		voiceAudioSouce.Play ();
		yield return null;
	}
}

/// <summary>
/// Each stage card and each group check reads SaveManager afresh, so the screen is rebuilt from
/// saved data every time these methods run.
/// </summary>
public class KohaneBox : MonoBehaviour {
	/*------------------------------*/
	/* 背景設定                     */
	/*------------------------------*/
	public GameObject boxBg01_10;
	public GameObject boxBg11_20;
	public GameObject boxBg21_30;
	
	/*------------------------------*/
	/* アイテム画像設定             */
	/*------------------------------*/	
	[SerializeField]
	private GameObject[] stageItemLock; // 30 stages	
	
	/// <summary>
	/// ItemCardInit indexes this and the other per-stage arrays (stageItemLock, itemName, itemRank,
	/// showNew and the three name sprite arrays) by stage number 1 to 30, so each needs at least 31
	/// elements.
	/// </summary>
	public GameObject[] getItemImage; // 30 stages

	public GameObject[] itemName;
	public Sprite[] itemNameSprite01; // 31 scentence
	public Sprite[] itemNameSprite02; // 31 scentence
	public Sprite[] itemNameSprite03; // 31 scentence

	public GameObject[] itemRank;
	/// <summary>
	/// Indexed by ITEM_RANK value 0 to 2, not by stage.
	/// </summary>
	public Sprite[] itemRankSprite; // 31 scentence

	/// <summary>
	/// Per-stage badge, turned on for a stage whose current rank SaveManager reports as not yet
	/// seen.
	/// </summary>
	public GameObject[] showNew; // 31 scentence
	
	/// <summary>
	/// Covers shown over a costume while it is locked, one per group of ten stages.
	/// </summary>
	public GameObject closeDress01;
	public GameObject closeDress02;
	public GameObject closeDress03;

	/// <summary>
	/// Shown when a group has all ten rank-three items but its costume is not saved yet; hidden
	/// again once the costume is unlocked.
	/// </summary>
	public GameObject openDressButton01;
	public GameObject openDressButton02;
	public GameObject openDressButton03;

	public GameObject costumeOpenParticle;

	/// <summary>
	/// Set by each unlock handler to the source on costumeOpenVoiceObj right before PlayVoice is
	/// started.
	/// </summary>
	AudioSource voiceAudioSouce;
	
	public AudioClip costumeOpenVoice01;
	public AudioClip costumeOpenVoice02;

	public GameObject costumeOpenVoiceObj;

	/// <summary>
	/// Extra panel that ChangeOption shows in place of the stages 21 to 30 panel.
	/// </summary>
	public GameObject boxOption;

	/// <summary>
	/// STAGE_NON takes 0, so STAGE1 to STAGE30 equal their stage numbers and STAGE_MAX is 31, the
	/// exclusive bound of every stage loop here.
	/// </summary>
	public enum STAGE{
		STAGE_NON = 0,
		STAGE1,
		STAGE2,
		STAGE3,
		STAGE4,
		STAGE5,
		STAGE6,
		STAGE7,
		STAGE8,
		STAGE9,
		STAGE10,
		STAGE11,
		STAGE12,
		STAGE13,
		STAGE14,
		STAGE15,
		STAGE16,
		STAGE17,
		STAGE18,
		STAGE19,
		STAGE20,
		STAGE21,
		STAGE22,
		STAGE23,
		STAGE24,
		STAGE25,
		STAGE26,
		STAGE27,
		STAGE28,
		STAGE29,
		STAGE30,
		
		STAGE_MAX,
	}

	/// <summary>
	/// These values are passed to SaveManager as the rank and also index itemRankSprite directly.
	/// </summary>
	public enum ITEM_RANK{
		ITEM_RANK_ONE = 0,
		ITEM_RANK_TWO,
		ITEM_RANK_THREE,
		
		ITEM_RANK_MAX,	
	}

	/// <summary>
	/// Page buttons: each one only switches the panels listed in its body and touches no saved
	/// data.
	/// </summary>
	public void ChangeFrom01to10(){
		boxBg01_10.SetActive (true);
		boxBg11_20.SetActive (false);
	}

	public void ChangeFrom11to20(){
		boxBg01_10.SetActive (false);
		boxBg11_20.SetActive (true);
		boxBg21_30.SetActive (false);
	}

	/// <summary>
	/// Also undoes ChangeOption, since it hides boxOption and shows the 21 to 30 panel again.
	/// </summary>
	public void ChangeFrom21to30(){
		boxBg11_20.SetActive (false);
		boxBg21_30.SetActive (true);
		boxOption.SetActive (false);
	}
	
	// Use this for initialization
	void Start () {

		ItemCardInit ();

		CompleteDressManager ();
	}


	/// <summary>
	/// For each stage the highest owned rank wins: rank three is checked first, then two, then one,
	/// so a stage holding ranks one and three shows rank three. That rank picks the name sprite,
	/// the rank sprite and a Resources path for the item picture. A stage with no rank only turns
	/// its lock overlay on; its name, rank, picture and badge keep whatever they showed before.
	/// </summary>
	private void ItemCardInit () {
		for(int i = 1; i < (int)STAGE.STAGE_MAX; i++) {
			Image image = getItemImage[i].GetComponent<Image> ();		//アイテムイメージ格納用
			Image imageName = itemName[i].GetComponent<Image>();		//アイテムネーム格納用
			Image imageRank = itemRank[i].GetComponent<Image>();		//アイテムランク格納用
			if ( SaveManager.loadGetItemKind(i, (int)ITEM_RANK.ITEM_RANK_THREE)) {
				stageItemLock[i].SetActive (false);
				imageName.sprite = itemNameSprite03[i];
				imageRank.sprite = itemRankSprite[(int)ITEM_RANK.ITEM_RANK_THREE];

				// Stage 7 here loads "Treasure/takarabako_item_7_03"; the two-digit suffix is the
				// rank written as 01, 02 or 03.
				Sprite[] sprites = Resources.LoadAll<Sprite> ( "Treasure/takarabako_item_"+i+"_03" );
				// If nothing loads, the card keeps its current picture.
				if (sprites != null && sprites.Length > 0) {
					image.sprite = sprites [0];
				}
				// When SaveManager reports this stage and rank unseen, the badge is shown and
				// saveNewGetItemKind is called for the same pair.
				if( !SaveManager.loadNewGetItemKind ( i, (int)ITEM_RANK.ITEM_RANK_THREE ) ) {
					showNew[i].SetActive(true);
					SaveManager.saveNewGetItemKind( i, (int)ITEM_RANK.ITEM_RANK_THREE );
				} else {
					showNew[i].SetActive(false);
				}
			} else if(SaveManager.loadGetItemKind(i, (int)ITEM_RANK.ITEM_RANK_TWO)) {
				stageItemLock[i].SetActive (false);
				imageName.sprite = itemNameSprite02[i];
				imageRank.sprite = itemRankSprite[(int)ITEM_RANK.ITEM_RANK_TWO];

				Sprite[] sprites = Resources.LoadAll<Sprite> ( "Treasure/takarabako_item_"+i+"_02" );
				if (sprites != null && sprites.Length > 0) {
					image.sprite = sprites [0];
				}
				if( !SaveManager.loadNewGetItemKind ( i, (int)ITEM_RANK.ITEM_RANK_TWO ) ) {
					showNew[i].SetActive(true);
					SaveManager.saveNewGetItemKind( i, (int)ITEM_RANK.ITEM_RANK_TWO );
				} else {
					showNew[i].SetActive(false);
				}
			} else if(SaveManager.loadGetItemKind(i, (int)ITEM_RANK.ITEM_RANK_ONE)) {
				stageItemLock[i].SetActive (false);
				imageName.sprite = itemNameSprite01[i];
				imageRank.sprite = itemRankSprite[(int)ITEM_RANK.ITEM_RANK_ONE];

				Sprite[] sprites = Resources.LoadAll<Sprite> ( "Treasure/takarabako_item_"+i+"_01" );
				if (sprites != null && sprites.Length > 0) {
					image.sprite = sprites [0];
				}
				if( !SaveManager.loadNewGetItemKind ( i, (int)ITEM_RANK.ITEM_RANK_ONE ) ) {
					showNew[i].SetActive(true);
					SaveManager.saveNewGetItemKind( i, (int)ITEM_RANK.ITEM_RANK_ONE );
				} else {
					showNew[i].SetActive(false);
				}
			} else {
				stageItemLock[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Runs the three group checks: stages 1 to 10 with costume id 20, 11 to 20 with 17, and 21 to
	/// 30 with 22.
	/// </summary>
	void CompleteDressManager () {
		CompleteDressGreenStage ();
		CompleteDressDesertStage ();
		CompleteDressVolcanoStage ();
	}

	/// <summary>
	/// Four outcomes: costume saved and group complete hides both cover and button; costume saved
	/// but group incomplete shows the cover and deletes the saved costume, leaving the button as it
	/// was; costume not saved and group complete shows the button; otherwise the button is hidden.
	/// In the two unsaved cases the cover is not touched.
	/// </summary>
	public void CompleteDressGreenStage () {

		/*
		 * コンプリートしてるかどうかを判定
		 * 1でもコンプリートしてなかったらコスチュームを消して、ロックデータをfalseにする。
		 * */
		if (SaveManager.loadGetCostume (20)) { //コンプデータ取得済み
			// The && chain stops at the first stage lacking rank three, so one missing item is
			// enough to take the locking branch.
			if (!(SaveManager.loadGetItemKind (1,  (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (2,  (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (3,  (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (4,  (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (5,  (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (6,  (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (7,  (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (8,  (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (9,  (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (10, (int)ITEM_RANK.ITEM_RANK_THREE))){
				//コンプしてなかったらロック
				closeDress01.SetActive (true);
				// With the costume deleted, the next check takes one of the unsaved branches and
				// can offer the unlock button again once the group is complete.
				SaveManager.deletGetCostume(20);
			} else {
				//コンプしてたらロック外す
				closeDress01.SetActive (false);
				openDressButton01.SetActive (false);
				//ボタン無し
			}
		} else if (SaveManager.loadGetItemKind (1,  (int)ITEM_RANK.ITEM_RANK_THREE)
			           &&SaveManager.loadGetItemKind (2,  (int)ITEM_RANK.ITEM_RANK_THREE)
			           &&SaveManager.loadGetItemKind (3,  (int)ITEM_RANK.ITEM_RANK_THREE)
			           &&SaveManager.loadGetItemKind (4,  (int)ITEM_RANK.ITEM_RANK_THREE)
			           &&SaveManager.loadGetItemKind (5,  (int)ITEM_RANK.ITEM_RANK_THREE)
			           &&SaveManager.loadGetItemKind (6,  (int)ITEM_RANK.ITEM_RANK_THREE)
			           &&SaveManager.loadGetItemKind (7,  (int)ITEM_RANK.ITEM_RANK_THREE)
			           &&SaveManager.loadGetItemKind (8,  (int)ITEM_RANK.ITEM_RANK_THREE)
			           &&SaveManager.loadGetItemKind (9,  (int)ITEM_RANK.ITEM_RANK_THREE)
					   &&SaveManager.loadGetItemKind (10, (int)ITEM_RANK.ITEM_RANK_THREE)) {
			//コンプデータ未取得でコンプリートしてるならコンプデータ追加
				openDressButton01.SetActive (true);
		} else {
			openDressButton01.SetActive (false);
		}
	}

	/// <summary>
	/// Same four outcomes as CompleteDressGreenStage, for stages 11 to 20 and costume id 17.
	/// </summary>
	public void CompleteDressDesertStage () {
		
		/*
		 * コンプリートしてるかどうかを判定
		 * 1でもコンプリートしてなかったらコスチュームを消して、ロックデータをfalseにする。
		 * */
		if (SaveManager.loadGetCostume (17)) { //コンプデータ取得済み
			if (!(SaveManager.loadGetItemKind (11, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (12, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (13, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (14, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (15, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (16, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (17, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (18, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (19, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (20, (int)ITEM_RANK.ITEM_RANK_THREE))){
				//コンプしてなかったらロック
				closeDress02.SetActive (true);
				SaveManager.deletGetCostume(17);
			} else {
				//コンプしてたらロック外す
				closeDress02.SetActive (false);
				openDressButton02.SetActive (false);
				//ボタン無し
			}
		} else if (SaveManager.loadGetItemKind (11, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (12, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (13, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (14, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (15, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (16, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (17, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (18, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (19, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (20, (int)ITEM_RANK.ITEM_RANK_THREE)) {
			//			コンプデータ未取得でコンプリートしてるならコンプデータ追加
			openDressButton02.SetActive (true);
		} else {
			openDressButton02.SetActive (false);
		}
	}

	/// <summary>
	/// Same four outcomes as CompleteDressGreenStage, for stages 21 to 30 and costume id 22.
	/// </summary>
	public void CompleteDressVolcanoStage () {

		/*
		 * コンプリートしてるかどうかを判定
		 * 1でもコンプリートしてなかったらコスチュームを消して、ロックデータをfalseにする。
		 * */
		if (SaveManager.loadGetCostume (22)) { //コンプデータ取得済み
			if (!(SaveManager.loadGetItemKind (21, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (22, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (23, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (24, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (25, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (26, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (27, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (28, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (29, (int)ITEM_RANK.ITEM_RANK_THREE)
			      &&SaveManager.loadGetItemKind (30, (int)ITEM_RANK.ITEM_RANK_THREE))){
				//コンプしてなかったらロック
				closeDress03.SetActive (true);
				SaveManager.deletGetCostume(22);
			} else {
				//コンプしてたらロック外す
				closeDress03.SetActive (false);
				openDressButton03.SetActive (false);
				//ボタン無し
			}
		} else if (SaveManager.loadGetItemKind (21, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (22, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (23, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (24, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (25, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (26, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (27, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (28, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (29, (int)ITEM_RANK.ITEM_RANK_THREE)
		           &&SaveManager.loadGetItemKind (30, (int)ITEM_RANK.ITEM_RANK_THREE)) {
			//			コンプデータ未取得でコンプリートしてるならコンプデータ追加
			openDressButton03.SetActive (true);
		} else {
			openDressButton03.SetActive (false);
		}
	}

	/// <summary>
	/// Unlocks the stages 1 to 10 costume. It saves id 20, the id CompleteDressGreenStage checks,
	/// so later checks take the owned branch.
	/// </summary>
	public void OnClickStage1CostumeOpenButton(){
		closeDress01.SetActive (false);
		openDressButton01.SetActive (false);
		costumeOpenParticle.GetComponent<ParticleSystem> ().Play ();

		SaveManager.saveGetCostume (20);

		// Must be assigned before PlayVoice starts, because the coroutine reads this field.
		voiceAudioSouce = costumeOpenVoiceObj.GetComponent<AudioSource>();
		StartCoroutine ("PlayVoice");

		// Called after saveGetCostume, so the costume is already recorded locally when the sync is
		// requested.
		ServerSynchronizer.Save();
	}

	/// <summary>
	/// Same steps as the stage 1 handler, with costume id 17, the id CompleteDressDesertStage
	/// checks.
	/// </summary>
	public void OnClickStage2CostumeOpenButton(){
		closeDress02.SetActive (false);
		openDressButton02.SetActive (false);
		costumeOpenParticle.GetComponent<ParticleSystem> ().Play ();
		
		SaveManager.saveGetCostume (17);

		voiceAudioSouce = costumeOpenVoiceObj.GetComponent<AudioSource>();
		StartCoroutine ("PlayVoice");
		
		ServerSynchronizer.Save();
	}
	
	/// <summary>
	/// Same steps as the stage 1 handler, with costume id 22, the id CompleteDressVolcanoStage
	/// checks.
	/// </summary>
	public void OnClickStage3CostumeOpenButton(){
		closeDress03.SetActive (false);
		openDressButton03.SetActive (false);
		costumeOpenParticle.GetComponent<ParticleSystem> ().Play ();
		
		SaveManager.saveGetCostume (22);

		voiceAudioSouce = costumeOpenVoiceObj.GetComponent<AudioSource>();
		StartCoroutine ("PlayVoice");
		
		ServerSynchronizer.Save();
	}

	/// <summary>
	/// Plays the first clip, then after one second replaces it with the second clip on the same
	/// source.
	/// </summary>
	IEnumerator PlayVoice () {
		voiceAudioSouce.clip = costumeOpenVoice01;
		voiceAudioSouce.Play ();
		yield return new WaitForSeconds (1.0f);
		voiceAudioSouce.clip = costumeOpenVoice02;
		voiceAudioSouce.Play ();
		yield return null;
	}

	public void ChangeOption () {
		boxBg21_30.SetActive (false);
		boxOption.SetActive (true);
	}

	/// <summary>
	/// Only the card refresh is rerun, since the costume checks look at rank three alone.
	/// </summary>
	public void OnClickRank1AllButton () { //Rank1全取得
		for (int i = 1; i < (int)STAGE.STAGE_MAX; i++) {
			SaveManager.saveGetItemKind(i, (int)ITEM_RANK.ITEM_RANK_ONE);
		}
		ItemCardInit ();
	}

	public void OnClickRank2AllButton () { //Rank2全取得
		for (int i = 1; i < (int)STAGE.STAGE_MAX; i++) {
			SaveManager.saveGetItemKind(i, (int)ITEM_RANK.ITEM_RANK_TWO);
		}
		ItemCardInit ();
	}

	/// <summary>
	/// Also reruns the costume checks, because rank three for every stage completes all three
	/// groups and can show all three unlock buttons.
	/// </summary>
	public void OnClickRank3AllButton () { //Rank3全取得
		for (int i = 1; i < (int)STAGE.STAGE_MAX; i++) {
			SaveManager.saveGetItemKind(i, (int)ITEM_RANK.ITEM_RANK_THREE);
		}
		ItemCardInit ();
		CompleteDressManager ();
	}

	/// <summary>
	/// Clears owned items and seen flags, then refreshes; with no group complete, the costume
	/// checks relock and delete any saved costume.
	/// </summary>
	public void OnClickResetItemDataButton () { //データ全削除
		SaveManager.deletAllGetItemKind ();
		SaveManager.deletAllNewGetItemKind ();

		ItemCardInit ();

		CompleteDressManager ();
	}

	public void OnClickKohaneRoomButton () {
		StartCoroutine (LoadSceneKhaneRoom ());
	}

	/// <summary>
	/// Shows the loading overlay, loads SceneKohaneRoom with activation held back, waits one more
	/// second, then activates it and hides the overlay.
	/// </summary>
	IEnumerator LoadSceneKhaneRoom () {
		NowLoadingSimple.Show ();
		//ロードの開始
		AsyncOperation asyncState = Application.LoadLevelAsync ("SceneKohaneRoom");
		asyncState.allowSceneActivation = false;
		// With activation held back, progress stops at 0.9, so waiting for 1.0 here would never
		// end.
		while (asyncState.progress < 0.9f) {
			yield return null;
		}
		yield return new WaitForSeconds (1.0f);
		asyncState.allowSceneActivation = true;
		NowLoadingSimple.Hide ();
		yield return asyncState;
	}
}
