/*
 * Fills the stage dialog for one stage from saved records and resources, then starts play.
 * StageSymbol.OnClick calls Show with a stage number, which is kept in number and later read by
 * the rank-threshold button and the start buttons. A start button writes the stage choice and
 * WorldItemSelect.itemKind to SaveManager, pushes the save with ServerSynchronizer.Save, and runs
 * LoadPlayScene. LoadPlayScene removes the world-map music and loading objects, then switches to
 * ScenePlayingGame. Start must have run before Show, because Show uses the Image and Animator
 * references cached there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StageSelectDialog : MonoBehaviour
{
	[SerializeField]
	private PictureNumber numberLabel;
	[SerializeField]
	private PictureNumber bestScore;
	[SerializeField]
	private PictureNumber bestTimeMin;
	[SerializeField]
	private PictureNumber bestTimeSecond;
	[SerializeField]
	private PictureNumber bestTimeThird;

	[SerializeField]
	private ItemPictureNumber itemTDrink;
	[SerializeField]
	private ItemPictureNumber itemUpTimer;
	[SerializeField]
	private ItemPictureNumber itemStand;
	[SerializeField]
	private ItemPictureNumber itemCoinWorld;

	[SerializeField]
	private Image clearRankIcon;
	[SerializeField]
	private Sprite[] rankSprites;

	private Animator animator;
	/// <summary>
	/// Stage shown in the dialog, 1-based; only Show sets it, and the start buttons use number - 1
	/// as the index into their map-name tables.
	/// </summary>
	private int number = 1;

	private AudioSource audioSource;
	[SerializeField] // Awakeされるより先に作られるので先にSerializeする(Awake以降に読み込むと、Editor上にあらわれないのでSerializeFieldのまま)
	private AudioClip[] voiceEnter;

	[SerializeField]
	private StageSelectDialogRankProvision rankProvision;

	[SerializeField]
	private Image[] thumbnails;

	/// <summary>
	/// Caches the components that Show and the buttons use; the costume and world-name Images come
	/// from the public GameObjects declared below, so those must be assigned in the scene.
	/// </summary>
	void Start ()
	{
		worldNameImage = worldName.GetComponent<Image>();
		animator = this.gameObject.GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();

		costumeKindImage = costumeKind.GetComponent<Image> ();
		costumeNameImage = costumeName.GetComponent<Image> ();
	}
	public GameObject window;//ステージのダイアログ
	public GameObject costumeKind;//獲得できるコスチュームのアイコン
	public GameObject costumeName;//獲得できるコスチュームの名前
	public GameObject alreadyGetCostume;//獲得済みの文言
	public GameObject loading;//ロード画面

	private Image costumeKindImage;//獲得できるコスチュームのスプライト記憶場所
	private Image costumeNameImage;//獲得できるコスチュームの名前のスプライト記憶場所

	public GameObject grass;//草原BGM
	public GameObject desert;//砂漠BGM
	public GameObject volcano;//火山BGM

	public GameObject[] destroyObj;

	public GameObject worldName;
	private Image worldNameImage;
	public Sprite[] worldNameSprite;

	public GameObject sceneWorldObject;
	private SceneWorld sceneWorld;

	public GameObject stage30Thumnail;

	/// <summary>
	/// Refreshes every part of the dialog for stageNumber and plays the In animation; it does no
	/// lock check of its own, so callers decide whether the stage may be opened.
	/// </summary>
	public void Show (int stageNumber)
	{
		this.number = stageNumber;

		// Picks the world-name sprite by block of ten: stages 1–10 use index 0, 11–20 index 1 and
		// 21–30 index 2; any other number keeps the sprite from the previous Show.
		if (number > 0 && stageNumber <= 10) {
			worldNameImage.sprite = worldNameSprite[0];
		}
		else if(number > 10 && stageNumber <= 20){
			worldNameImage.sprite = worldNameSprite[1];
		}
		else if(number > 20 && stageNumber <= 30){
			worldNameImage.sprite = worldNameSprite[2];
		}


		numberLabel.SetValue(stageNumber);

		var record = SaveManager.loadStageRecord(stageNumber);

		bestScore.SetValue(record.totalScore);
		// The saved time is in seconds; e.g. 75.45 becomes 1 minute, 15 seconds and 450 ms, shown
		// as 1, 15 and 45, the last being hundredths.
		var time = System.TimeSpan.FromSeconds(record.time);
		bestTimeMin.SetValue(time.Minutes);
		bestTimeSecond.SetValue(time.Seconds);
		bestTimeThird.SetValue(time.Milliseconds / 10);

		//各コスチュームを獲得できるステージならば、各コスチュームのスプライト取得。
		Sprite[] costumeKindSprites = Resources.LoadAll <Sprite> ("CostumeIcon/room_costume_icon_" + TreasureButton.stageGetCostumeTable[stageNumber]);
		Sprite[] costumeNameSprites = Resources.LoadAll <Sprite> ("CostumeName/room_costume_name_" + TreasureButton.stageGetCostumeTable[stageNumber]);

		if (costumeKindSprites != null) {
			costumeKindImage.sprite = costumeKindSprites [0];
		}
		if (costumeNameSprites != null) {
			costumeNameImage.sprite = costumeNameSprites[0];
		}

		// The "already obtained" label shows only when SaveManager reports this stage's costume as
		// obtained.
		if (SaveManager.loadGetCostume(TreasureButton.stageGetCostumeTable[stageNumber]) == false) {
			alreadyGetCostume.SetActive (false);
		} else {
			alreadyGetCostume.SetActive (true);
		}

		clearRankIcon.color = Color.white;
		string rankStr = StagePlayRecord.Rank2String (record.rank);
		// Maps the rank letter to an index into rankSprites, so that array is expected in S, A, B,
		// C, D order; for null or any other string the icon turns fully transparent instead of
		// being deactivated, and the white reset above restores it on the next Show.
		var dict = new Dictionary<string, int>{ {"S",0},{"A",1},{"B",2},{"C",3},{"D",4} };
		int rankIndex;
		if (rankStr != null && dict.TryGetValue (rankStr, out rankIndex)) {
			switch (rankIndex) {
			case 0:
				clearRankIcon.sprite = rankSprites [0];
				break;
			case 1:
				clearRankIcon.sprite = rankSprites [1];
				break;
			case 2:
				clearRankIcon.sprite = rankSprites [2];
				break;
			case 3:
				clearRankIcon.sprite = rankSprites [3];
				break;
			case 4:
				clearRankIcon.sprite = rankSprites [4];
				break;
			}
		} else {
			clearRankIcon.color = new Color (1, 1, 1, 0);
		}

		// The extra stage-30 thumbnail object is active only for stage 30.
		if (stageNumber == 30) {
			stage30Thumnail.SetActive(true);
		} else {
			stage30Thumnail.SetActive(false);
		}

		// The resource path is built from the stage number, e.g. stage 7 loads
		// StageThumbnail/thumbnail_stage_7_0, and only the first sprite found goes to
		// thumbnails[0].
		Sprite[] sprites = Resources.LoadAll<Sprite>("StageThumbnail/thumbnail_stage_" + stageNumber + "_" + 0);
		if (sprites != null) {
			thumbnails[0].sprite = sprites[0];
		}

		// For stages 1, 6, 11, 16, 21 and 26 the window object is deactivated; nothing in Show
		// reactivates it for other stages.
		switch(stageNumber) {
		case 1:
		case 6:
		case 11:
		case 16:
		case 21:
		case 26:
			this.window.SetActive (false);
			break;
		}




		// Moves the dialog to its parent's origin before the In trigger starts the show animation.
		transform.localPosition = new Vector3(0, 0, 0);
		animator.SetTrigger("In");

		// Item counts are read again on every Show, so they always match the current saved stock.
		itemTDrink.SetValue(SaveManager.loadUpTDrink());
		itemUpTimer.SetValue(SaveManager.loadHopupTimer());
		itemStand.SetValue(SaveManager.loadStand());
		itemCoinWorld.SetValue(SaveManager.loadCoinWorld());
	}

	/// <summary>
	/// Only fires the Out trigger; number and the displayed values stay as they are until the next
	/// Show.
	/// </summary>
	public void Hide ()
	{
		animator.SetTrigger("Out");
	}

	public void OnClickCloseButton ()
	{
		Hide();
	}

	/// <summary>
	/// Opens the threshold panel for the stage last passed to Show.
	/// </summary>
	public void OnClickRankProvisionShowButton()
	{
		rankProvision.Show(number);
	}
		
	/// <summary>
	/// Saves the map name, stage number, stage kind and carried item in that order, then starts the
	/// scene load.
	/// </summary>
	public void OnClickStartButton ()
	{

		// Index is number - 1, so stage 7 saves "mapData7"; number must lie in 1–30 here.
		string[] mapData = new string[]{ "mapData1", "mapData2", "mapData3", "mapData4", "mapData5"
			,"mapData6","mapData7","mapData8","mapData9","mapData10"
			,"mapData11","mapData12","mapData13","mapData14","mapData15"
			,"mapData16","mapData17","mapData18","mapData19","mapData20"
			,"mapData21","mapData22","mapData23","mapData24","mapData25"
			,"mapData26","mapData27","mapData28","mapData29","mapData30"
		};

		//GameOverでのやり直し押下時に遷移するシーン地点を選択されたWorldに戻せるように保存。
		SaveManager.saveSelectedStage(mapData[(number-1)]);
		//WorldMapに戻った際に、選択していた星を制御できるように保存。
		SaveManager.saveSelectedStageNumber (number);
		//各ステージにより実行されるスクリプトを制御できるように保存。
		SaveManager.saveStageKind(number);

		// Random.Range with int bounds excludes the upper bound, so any index from 0 to
		// voiceEnter.Length - 1 can be picked.
		audioSource.clip = voiceEnter [Random.Range(0, voiceEnter.Length)];
		audioSource.Play ();

		// Asks SceneWorld to save its scroll position before the scene changes; the next-stage
		// start path skips this step.
		sceneWorld = sceneWorldObject.GetComponent<SceneWorld>();
		sceneWorld.ScrollPosSave ();

		//ItemSelect
		switch (WorldItemSelect.itemKind) {

		// For the kind chosen in WorldItemSelect, marks that item as selected and calls its
		// matching minus save; kind 0 writes nothing item-related.
		case (int)WorldItemSelect.SELECT_ITEM_KIND.T_DRINK:
			SaveManager.saveGetSelectUpTDrink();
			SaveManager.saveMinusUpTDrink ();
			break;
		case (int)WorldItemSelect.SELECT_ITEM_KIND.HOPUP_TIMER:
			SaveManager.saveGetSelectHopupTimer();
			SaveManager.saveMinusHopupTimer ();
			break;
		case (int)WorldItemSelect.SELECT_ITEM_KIND.STAND:
			SaveManager.saveGetSelectStand();
			SaveManager.saveMinusStand ();
			break;
		case (int)WorldItemSelect.SELECT_ITEM_KIND.COIN_WORLD:
			SaveManager.saveGetSelectCoinWorld ();
			SaveManager.saveMinusCoinWorld ();
			break;
		default:
			break;
		}
		// Runs after all the local saves, so the synchronized data includes the stage and item
		// choice.
		ServerSynchronizer.Save ();


		// The coroutine is started by its name as a string, so renaming LoadPlayScene breaks this
		// call.
		StartCoroutine ("LoadPlayScene");

	}

	/// <summary>
	/// Same saves, voice, item handling and scene load as OnClickStartButton, but the world map's
	/// scroll position is not saved.
	/// </summary>
	public void OnClickStartButtonNextStage ()
	{
		string[] stageMaps = new string[]{
			"mapData1", "mapData2", "mapData3", "mapData4", "mapData5",
			"mapData6", "mapData7", "mapData8", "mapData9", "mapData10",
			"mapData11", "mapData12", "mapData13", "mapData14", "mapData15",
			"mapData16", "mapData17", "mapData18", "mapData19", "mapData20",
			"mapData21", "mapData22", "mapData23", "mapData24", "mapData25",
			"mapData26", "mapData27", "mapData28", "mapData29", "mapData30"
		};

		SaveManager.saveSelectedStage (stageMaps [number - 1]);
		SaveManager.saveSelectedStageNumber (number);
		SaveManager.saveStageKind (number);

		int voiceIndex = Random.Range (0, voiceEnter.Length);
		audioSource.clip = voiceEnter [voiceIndex];
		audioSource.Play ();

		switch (WorldItemSelect.itemKind) {
		case (int)WorldItemSelect.SELECT_ITEM_KIND.T_DRINK:
			SaveManager.saveGetSelectUpTDrink ();
			SaveManager.saveMinusUpTDrink ();
			break;
		case (int)WorldItemSelect.SELECT_ITEM_KIND.HOPUP_TIMER:
			SaveManager.saveGetSelectHopupTimer ();
			SaveManager.saveMinusHopupTimer ();
			break;
		case (int)WorldItemSelect.SELECT_ITEM_KIND.STAND:
			SaveManager.saveGetSelectStand ();
			SaveManager.saveMinusStand ();
			break;
		case (int)WorldItemSelect.SELECT_ITEM_KIND.COIN_WORLD:
			SaveManager.saveGetSelectCoinWorld ();
			SaveManager.saveMinusCoinWorld ();
			break;
		}
		ServerSynchronizer.Save ();

		StartCoroutine ("LoadPlayScene");
	}

	/// <summary>
	/// Waits one second, destroys the three world music objects and the loading object, waits one
	/// more second, then loads the play scene in the background.
	/// </summary>
	private IEnumerator LoadPlayScene ()
	{
		yield return new WaitForSeconds (1.0f);
		Destroy (grass);
		Destroy (desert);
		Destroy (volcano);
		Destroy (loading);
		yield return new WaitForSeconds (1.0f);


		AsyncOperation async = Application.LoadLevelAsync ("ScenePlayingGame");
		// While activation is held back, Unity stops load progress at 0.9, so this loop waits for
		// loading to finish without switching scenes.
		async.allowSceneActivation = false;
		while (async.progress < 0.9f) {
			yield return null;
		}

		// Holds the finished load for two more seconds before letting the scene switch.
		yield return new WaitForSeconds (2.0f);
		async.allowSceneActivation = true;
		yield return async;
	}
		
}
