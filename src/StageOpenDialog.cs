/*
 * Runs the stage intro panel. Start loads the tens and ones digit sprites for the selected stage
 * and caches three animators and two voice sources. Show moves the panel to the origin and starts
 * Showing, which waits a frame, fires the three animator triggers, plays a stage-dependent voice
 * two seconds later, calls GameMain.GamePreStart and removes the dialog after five more seconds.
 * Setup runs on its own: Setuping waits ANIMATION_LENGTH frames and then sets Setuped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StageOpenDialog : MonoBehaviour {

	/// <summary>
	/// Number of frames Setuping waits before it sets Setuped.
	/// </summary>
	const   int ANIMATION_LENGTH = 30;

	RectTransform rc;
	bool setuped;

	AudioSource startVoice;
	AudioSource startVoiceRes;


	public GameObject stageText00;	//ステージテキストアニメ用：10の位
	public GameObject stageText01;	//ステージテキストアニメ用：1の位
	public GameObject stageTextBg;	//ステージテキスト 背景
	public GameObject stageText;	//ステージ テキスト:ステージ
	public GameObject stageTextNum;	//ステージ テキスト：数字

	Animator stageTextBgAnimator;
	Animator stageTextAnimator;
	Animator stageTextNumAnimator;

	public AudioClip[] starHoptVoice;

	public bool Setuped {
		get {
			return this.setuped;
		}
		private set {
			this.setuped = value;
		}
	}

	// Use this for initialization
	void Start () {
		if( rc == null ) {
			rc = GetComponent<RectTransform> ();
		}

		Image image00 = stageText00.GetComponent<Image>();	//ステージ番号10の位
		Image image01 = stageText01.GetComponent<Image>();	//ステージ番号1の位

		int stageNumber = SaveManager.loadSelectedStageNumber ();

		// Stage 23 loads "StageSprites/stage_text_02" and "StageSprites/stage_text_03". Element 0
		// is read with no check, so each path must load at least one sprite.
		Sprite[] sprites00 = Resources.LoadAll<Sprite> ( "StageSprites/stage_text_0"+(stageNumber/10) );
		Sprite[] sprites01 = Resources.LoadAll<Sprite> ( "StageSprites/stage_text_0"+(stageNumber%10) );

		image00.sprite = sprites00 [0];
		image01.sprite = sprites01 [0];

		stageTextBgAnimator = stageTextBg.GetComponent<Animator>();
		stageTextAnimator = stageText.GetComponent<Animator>();
		stageTextNumAnimator = stageTextNum.GetComponent<Animator>();
	
		// Start clears this flag, so Setuped reads true only once Setuping has finished after
		// Start.
		setuped = false;
		startVoice = transform.FindChild ("StageOpenVoice").GetComponent<AudioSource> ();
		// Both sources are found by child name, so the children have to keep these names.
		startVoiceRes = transform.FindChild ("StageOpenVoiceRes").GetComponent<AudioSource> ();
	}

	/*--------------*/
	/* public       */
	/*--------------*/
	public void Setup( int stageNumber ) {
		StartCoroutine( Setuping ( stageNumber ) );
	}
	
	/*------------------------------*/
	/* 初期化処理=＞遷移            */
	/*------------------------------*/
	IEnumerator Setuping ( int stageNumber ) {
		int number = stageNumber;
		if( stageNumber < 0 || stageNumber > 10 ) {
			number = 1;
		}
		
		// loading 
		for( int i = 0; i < ANIMATION_LENGTH; i++ ) {
			yield return null;
		}
		
		// completed
		setuped = true;
		yield break;
	}
	/*------------------------------*/
	/* 表示                         */
	/*------------------------------*/
	public void Show () {
		if( rc == null ) {
			rc = GetComponent<RectTransform> ();
		}
		rc.anchoredPosition = Vector2.zero;
		StartCoroutine( Showing () );
	}
	/*------------------------------*/
	/* 非表示                       */
	/*------------------------------*/
	public void Hide () {
		// Moves the panel 1136 units along x.
		rc.anchoredPosition = new Vector2(1136 /* width */, 0 );
	}
	
	/*------------------------------*/
	/* 表示のメイン処理             */
	/*------------------------------*/
	IEnumerator Showing () {
		yield return null;
		int currentStageNumber = SaveManager.loadSelectedStageNumber ();


		stageTextBgAnimator.SetTrigger ("stage_open_bg");
		stageTextAnimator.SetTrigger ("stage_open_stage");
		stageTextNumAnimator.SetTrigger ("stage_open_num");
		yield return new WaitForSeconds (2.0f);
		// Stages 1, 11, 21 and 30 use entries 1 to 4 and all other stages use entry 0, so
		// starHoptVoice needs at least five clips; only stages 21 and 30 and the default case also
		// play the reply source.
		if (currentStageNumber == 1) {
			startVoice.clip = starHoptVoice [1];
			startVoice.Play ();
		} else if (currentStageNumber == 11) {
			startVoice.clip = starHoptVoice [2];
			startVoice.Play ();
		} else if (currentStageNumber == 21) {
			startVoice.clip = starHoptVoice [3];
			startVoice.Play ();
			startVoiceRes.PlayDelayed (3.0f);
		} else if (currentStageNumber == 30) {
			startVoice.clip = starHoptVoice [4];
			startVoice.Play ();
			startVoiceRes.PlayDelayed (3.0f);
		} else {
			startVoice.clip = starHoptVoice [0];
			startVoice.Play ();
			startVoiceRes.PlayDelayed (1.8f);
		}

		// The game pre-start runs while the voice plays, about two seconds after the triggers.
		GameMain gameMain = FindObjectOfType<GameMain> ();
		gameMain.GamePreStart ();
		yield return new WaitForSeconds ( 5.0f );
		// Destroy takes effect at the end of the frame, so the Hide call that follows still runs
		// on a live object.
		Destroy (this.gameObject);			
		Hide ();
	}
}
