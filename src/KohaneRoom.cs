/*
 * Runs a room scene with a costume mode and a view mode. In view mode the character model goes to
 * a randomly drawn spot (bed, chest, desk or mirror), props and voice clips follow its animator
 * state tags, and pausing lets the player steer the camera with a cross pad, a joystick and pinch
 * zoom. Button handlers set the static currentState and FixedUpdate dispatches on it:
 * OnClickKohaneView sets VIEW_MODE_IN, one step of ViewModeIn moves to VIEW_MODE,
 * OnClickKohaneViewEnd sets RETURN_COSTUME_CHANGE, and one step of ReturnCostumeChange goes back
 * to COSTUME_CHANGE. Other handlers save the costume, load scenes, grant a one-time bundle and
 * share a screenshot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KohaneRoom : MonoBehaviour {
    //小羽の部屋のシーンの状態
    public enum ROOM_STATE{
		COSTUME_CHANGE,			//着せ替えモード
		VIEW_MODE_IN,			//ビューモードへの切り替わり
		VIEW_MODE,				//ビューモード
		RETURN_COSTUME_CHANGE,	//着せ替えモードへの復帰
		STATE_MAX
	};
    //小羽のアニメーション場所
	public enum ANIME_PLACE{
		/// <summary>
		/// The values are cast to and from int, and LotteryAnimeTrigger draws Random.Range(0, 4),
		/// which gives 0 to 3, so the order BED, CHEST, DESK, MIRROR must match the cases that use
		/// these values.
		/// </summary>
		BED,
		CHEST,
		DESK,
		MIRROR,
		STAY,
	};
	//カメラのズーム時の状態
	public enum ZOOM_MOVE_STAYTE{
		/// <summary>
		/// cameraZoomMove sets FRONT when the two fingers move closer together and BACK when they
		/// spread apart. STAY covers a change of at most 4 whole pixels.
		/// </summary>
		FRONT,
		BACK,
		STAY,
	};
    //小羽のオブジェクト
	GameObject kohaneObject;
    //椅子のオブジェクト
    public GameObject chairObject;
    //本のオブジェクト
    public GameObject bookObject;
    //ネズミのオブジェクト
    public GameObject mouseObject;
    //ぬいぐるみのオブジェクト
    public GameObject dollObject;
    //UIのパネルのオブジェクト
    public GameObject panelObject;
    //カメラのオブジェクト
    public GameObject cameraObject;
    //決定ダイアログのオブジェクト
    public GameObject openDecisionDialogObject;
    //着せ替え通知のオブジェクト
    public GameObject[] hatenaObject;
    //2,3人称視点のオブジェクト
    public GameObject[] ViewCameraObject;
    //ポーズモードのオブジェクト
    public GameObject PauseModeNow;
    //ビューモードのオブジェクト
    public GameObject ViewModeNow;
    //シェアボタンのオブジェクト
    public GameObject ShareButton;
    //操作説明オブジェクト
    public GameObject sousaInfo;
    //十字ボタンの画像のオブジェクト
    public GameObject crossbuttonImage;
    //十字ボタンのオブジェクト
    public GameObject joystick;
    /// <summary>
    /// The fixed base of the on-screen joystick. The knob snaps back to it, its position is the
    /// default for mousePosition, and JoyStickMove measures the knob's offset from it.
    /// </summary>
    public GameObject joystick_back;

    /// <summary>
    /// Its AudioSource plays voiceAudioClip when view mode starts. The place handlers play
    /// voiceAnimationAudioClip entries 0 to 9, so that array needs at least ten clips.
    /// </summary>
    public GameObject voice;
    AudioSource voiceAudioSource;
    public AudioClip voiceAudioClip;
    public AudioClip[] voiceAnimationAudioClip;

    //小羽
    Animator kohaneRoomAnimator;
    //アニメーションのランダム用のフラグ
    bool isLotteryTrigger;
    //アニメーション場所判定用
    static int beforeLotAnimeTrigger;
    /// <summary>
    /// The place drawn by LotteryAnimeTrigger. It chooses which place handler runs in
    /// ViewModeUpdate and which preset the view-camera buttons use. beforeLotAnimeTrigger keeps the
    /// previous draw so the same place is not drawn twice in a row.
    /// </summary>
    static int currentLotAnimeTrigger;
    /// <summary>
    /// One-shot latches for AnimetionManager. A latch is set while the animator is outside a loop
    /// state and cleared when a random action is drawn inside it, so each visit to a loop draws
    /// exactly once. isAnimetionLot02 serves the bed lie loop and the first latch serves the
    /// others.
    /// </summary>
    static bool isAnimetionLot;
    static bool isAnimetionLot02;
    //操作説明のフラグ
    static bool isShowSousaInfo;
    //椅子アニメーション
    Animator chairAnimator;
    //本アニメーション
    Animator bookAnimator;
    //ネズミアニメーション
    Animator mouseAnimator;
    //ぬいぐるみアニメーション
    Animator dollAnimator;
    //動作用アニメーション
    Animator panelAnimator;
    //椅子のアニメーションステート情報
    AnimatorStateInfo chairStateInfo;
    /// <summary>
    /// Also reused to hold the mouse animator's state in DeskAnimetion.
    /// </summary>
    AnimatorStateInfo bookStateInfo;
    //シーンの状態設定
    public static int currentState;

    /// <summary>
    /// Candidate camera position from cameraMove. It is written to the camera only if it passes the
    /// room bounds.
    /// </summary>
    private Vector3 worldPos = new Vector3 (0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Per-step joystick rotation. JoyStickMove sets each axis to +4 or -4 by the knob's direction
    /// and never back to 0; only OnClickJoyStickBegin, OnClickJoyStickNonEnter and PauseCamera zero
    /// it.
    /// </summary>
    private Vector3 rotaValue = new Vector3 (0.0f, 0.0f, 0.0f);
    //カメラを停止させる
    private bool ispauseCamera;
    private Vector3 mousePosition = new Vector3 (0.0f, 0.0f, 0.0f);
    /// <summary>
    /// True only after OnClickViewCamera2 picks the bed preset. Every other camera button and the
    /// end of view mode clear it.
    /// </summary>
    private bool isBedTopView;
    private bool isVoice01;
    private bool isVoice02;
    private bool isVoice03;
    /// <summary>
    /// Public statics let other scripts read the input state, and because they are static they
    /// carry over a scene reload.
    /// </summary>
    public static bool isPushDown;
    public static bool isPushCrossButton;
    public static bool isPushjoyStick;
    public static bool isjoyStickMove;
    /// <summary>
    /// Static so the last zoom direction survives between steps. It is recomputed on every step
    /// that has a two-finger move.
    /// </summary>
    static int zoomMoveState;
    int crossbuttonheight;
    int crossbuttonWidth;
    float zoomValue;
    int touchCount;
    int screenCenterSize;
    /// <summary>
    /// The finger spread from the previous zoom step in pixels, kept as a field. It is the
    /// reference for deciding whether the fingers moved apart or together.
    /// </summary>
    float distanceBefore;
    float roteY;
    float zoomRoteY;
    float zoomRoteX;
    Vector3 worldZoom = new Vector3 (0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Static and marked DontDestroyOnLoad, so one music player survives scene changes until
    /// EraseBgm destroys it.
    /// </summary>
    static AudioSource bgmPlayer;
    /// <summary>
    /// Used only by Share, which moves this button off screen for the capture. ShareButton is the
    /// object that PauseCamera shows and hides.
    /// </summary>
    [SerializeField]
	GameObject shareButton;
    public GameObject itemGetWindow;
    const string FIND_FILE_DATA_BASE_URL = "http://www.hoppinggirl.example/kohane02img/";

	/// <summary>
	/// Scene entry. It grants the special bundle first, so costume 25 already counts as owned when
	/// the loop below sets its marker.
	/// </summary>
	void Start () {
        //特殊アイテム配布
        presentSpecialItems();
        //全身と頭の着せ替え通知オブジェクトを表示・非表示
        for (int i = 2; i <= 25; i++)
        {
            if (!SaveManager.loadGetCostume(i))
            {
                hatenaObject[i].SetActive(true);
            }
            else
            {
                hatenaObject[i].SetActive(false);
            }
        }
        
		// On the first entry, the music player is taken from an active object named BgmPlayer and
		// kept across loads. On later entries the static still points at the surviving one.
		if (bgmPlayer == null) {
			bgmPlayer = GameObject.Find ("BgmPlayer").GetComponent<AudioSource> ();
			DontDestroyOnLoad (bgmPlayer.gameObject);
		}

		// Each scene load can bring its own BgmPlayer, so every object with that name other than
		// the kept one is destroyed. This leaves a single player and music does not restart or
		// double.
		AudioSource[] audioSources = FindObjectsOfType<AudioSource> ();
		foreach (AudioSource audioSource in audioSources) {
			if (audioSource.gameObject.name == "BgmPlayer") {
				if(audioSource.gameObject != bgmPlayer.gameObject){
					Destroy (audioSource.gameObject);
				}
			}
		}

        //各アニメーション取得
        chairAnimator = chairObject.GetComponent<Animator>();
        bookAnimator = bookObject.GetComponent<Animator>();
        mouseAnimator = mouseObject.GetComponent<Animator>();
        dollAnimator = dollObject.GetComponent<Animator>();
        panelAnimator = panelObject.GetComponent<Animator>();
        // Entering the scene always starts in costume mode with the decision dialog closed.
        currentState = (int)ROOM_STATE.COSTUME_CHANGE;
        openDecisionDialogObject.SetActive(false);

        ispauseCamera = false;
        isAnimetionLot = false;
        isAnimetionLot02 = false;
        isShowSousaInfo = false;
        // Cached once. FixedUpdate treats a touch with x above half the screen width as a touch on
        // the joystick side.
        screenCenterSize = Screen.width / 2;

        voiceAudioSource = voice.GetComponent<AudioSource>();
	}

	/// <summary>
	/// Removes the persistent music player and clears the static, so the next Start in this scene
	/// picks up a fresh BgmPlayer. LoadSceneWorld calls it just before switching scenes.
	/// </summary>
	void EraseBgm() {
        Object.DestroyObject(bgmPlayer.gameObject);
        bgmPlayer = null;
	}

	void Update () {
	}

    //固定フレームごとに呼び出し
    void FixedUpdate()
    {
        //タッチしているときの座標取得
        switch (Input.touchCount)
        {
            case 1:
                if (isPushjoyStick)
                {
                    Touch touch = Input.GetTouch(0);
                    mousePosition = touch.position;
                }
                break;
            case 2:
                Touch touch0 = Input.GetTouch(0);
                Touch touch1 = Input.GetTouch(1);
                //画面の右半分タッチしたとき
                if (touch0.position.x > screenCenterSize)
                {
                    if (isPushjoyStick)
                    {
                        mousePosition = touch0.position;
                    }
                }
                else if (touch1.position.x > screenCenterSize)
                {
                    if (isPushjoyStick)
                    {
                        mousePosition = touch1.position;
                    }
                }
                else
                {
                    mousePosition = joystick_back.transform.position;
                }
                break;
            default:
                mousePosition = joystick_back.transform.position;
                break;
        }
        // Runs on the fixed physics step, so the per-step amounts in the camera code (0.01 units,
        // 0.4 degrees, 0.0001 per pixel) accumulate per fixed step, not per rendered frame.
        switch (currentState)
        {
            //着せ替えモード時にはなにもしない
            case (int)ROOM_STATE.COSTUME_CHANGE:
                break;
            //ビューモードイン時
            case (int)ROOM_STATE.VIEW_MODE_IN:
                ViewModeIn();
                break;
            //ビューモードアップデート時
            case (int)ROOM_STATE.VIEW_MODE:
                ViewModeUpdate();
                break;
            //復帰時
            case (int)ROOM_STATE.RETURN_COSTUME_CHANGE:
                ReturnCostumeChange();
                break;
        }
    }
    
    //ビューモードインアップデート
	void ViewModeIn() {
        //各アニメーションの設定（通常状態に戻す）
        bookAnimator.SetTrigger("book_stay");
        mouseAnimator.SetTrigger("mouse_stay_trigger");
        chairAnimator.SetTrigger("chair_stay");
        dollAnimator.SetTrigger("doll_stay");

        //小羽の取得
        kohaneObject = GameObject.Find("Model");
        kohaneRoomAnimator = kohaneObject.GetComponent<Animator>();
        isLotteryTrigger = false;
        currentState = (int)ROOM_STATE.VIEW_MODE;
	}
    
    //ビューモードに入った後
    void ViewModeUpdate()
    {
        //状態情報の取得
        AnimatorStateInfo stateInfo = kohaneRoomAnimator.GetCurrentAnimatorStateInfo(0);
        //ビューモードインの状態
        if (stateInfo.tagHash == Animator.StringToHash("view_start"))
        {
            // Draws a place once per entry into a state tagged view_start. The flag clears as soon
            // as the animator leaves that tag, so a later return to view_start draws again.
            if (!isLotteryTrigger)
            {
                LotteryAnimeTrigger();
                isLotteryTrigger = true;
            }
        }
        else
        {
            isLotteryTrigger = false;
        }
        // The action draw runs first, then the one place handler that matches
        // currentLotAnimeTrigger drives that place's props and voice.
        AnimetionManager(stateInfo);
        //どの場所にいるかで中の動作を行う
        if (currentLotAnimeTrigger == (int)ANIME_PLACE.DESK)
        {
            DeskAnimetion(stateInfo);
        }
        if (currentLotAnimeTrigger == (int)ANIME_PLACE.BED)
        {
            BedAnimetion(stateInfo);
        }
        if (currentLotAnimeTrigger == (int)ANIME_PLACE.CHEST)
        {
            ChestAnimetion(stateInfo);
        }
        if (currentLotAnimeTrigger == (int)ANIME_PLACE.MIRROR)
        {
            MirrorAnimetion(stateInfo);
        }
        // Camera controls run only while PauseCamera has frozen the animators.
        if (ispauseCamera)
        {
            cameraMove();
            cameraRotateMove();
            cameraZoomMove();
        }                
    }

    //どの場所にいるかからどの動作を行うかのアニメーション管理
	void AnimetionManager(AnimatorStateInfo stateInfo){
		// On the first step inside the place's loop-tagged state, this sets one random stand_loop
		// trigger and one random place action. An Animator trigger stays set until a transition
		// consumes it, so the controller decides which one takes effect. The latch is re-armed
		// once the tag changes.
		switch (currentLotAnimeTrigger) {
		//ベッド
		case (int)ANIME_PLACE.BED:
                //座った状態の時
                if (stateInfo.tagHash == Animator.StringToHash("bed_sit_loop") && isAnimetionLot)
                {
                    isAnimetionLot = false;
                    // Random.Range with int bounds excludes the upper bound, so (0, 3) gives 0, 1
                    // or 2, matching the three cases.
                    switch (Random.Range(0, 3))
                    {
                            case 0:
                                kohaneRoomAnimator.SetTrigger("stand_loop01_trigger");
                                break;
                            case 1:
                                kohaneRoomAnimator.SetTrigger("stand_loop02_trigger");
                                break;
                            case 2:
                                kohaneRoomAnimator.SetTrigger("stand_loop03_trigger");
                                break;
                    }
                    switch (Random.Range(0, 3))
                    {
                            case 0:
                                kohaneRoomAnimator.SetTrigger("bed_akubi_trigger");
                                break;
                            case 1:
                                kohaneRoomAnimator.SetTrigger("bed_dive_trigger");
                                break;
                            case 2:
                                kohaneRoomAnimator.SetTrigger("bed_end_trigger");
                                break;
                    }
                }
                else if (stateInfo.tagHash != Animator.StringToHash("bed_sit_loop") && !isAnimetionLot)
                {
                    isAnimetionLot = true;
                }

                //寝ころんだ状態の時
                if (stateInfo.tagHash == Animator.StringToHash("bed_lie_loop") && isAnimetionLot02)
                {
                    isAnimetionLot02 = false;
                    switch (Random.Range(0, 2))
                    {
                            case 0:
                                kohaneRoomAnimator.SetTrigger("bed_stand_up_trigger");
                                break;
                            case 1:
                                kohaneRoomAnimator.SetTrigger("bed_sleep_trigger");
                                break;
                    }
                }
                else if (stateInfo.tagHash != Animator.StringToHash("bed_lie_loop") && !isAnimetionLot02)
                {
                    isAnimetionLot02 = true;
                }
			break;
		//タンスの時
        case (int)ANIME_PLACE.CHEST:
            if (stateInfo.tagHash == Animator.StringToHash("stand_chest") && isAnimetionLot)
            {
                isAnimetionLot = false;
                switch (Random.Range(0, 3))
                {
                    case 0:
                        kohaneRoomAnimator.SetTrigger("stand_loop01_trigger");
                        break;
                    case 1:
                        kohaneRoomAnimator.SetTrigger("stand_loop02_trigger");
                        break;
                    case 2:
                        kohaneRoomAnimator.SetTrigger("stand_loop03_trigger");
                        break;
                }
                // Four chest outcomes: two actions and two ways of ending, each drawn with equal
                // odds.
                switch (Random.Range(0, 4))
                {
                        case 0:
                            kohaneRoomAnimator.SetTrigger("chest_picture_trigger");
                            break;
                        case 1:
                            kohaneRoomAnimator.SetTrigger("chest_figure_trigger");
                            break;
                        case 2:
                            kohaneRoomAnimator.SetTrigger("chest_end_trigger01");
                            break;
                        case 3:
                            kohaneRoomAnimator.SetTrigger("chest_end_trigger02");
                            break;
                }
            }
            else
            {
                if (stateInfo.tagHash != Animator.StringToHash("stand_chest") && !isAnimetionLot)
                {
                    isAnimetionLot = true;
                }
            }
		    break;
        //机の時
        case (int)ANIME_PLACE.DESK:
            if (stateInfo.tagHash == Animator.StringToHash("desk_sit_loop") && isAnimetionLot)
            {
                isAnimetionLot = false;
                switch (Random.Range(0, 3))
                {
                    case 0:
                        kohaneRoomAnimator.SetTrigger("stand_loop01_trigger");
                        break;
                    case 1:
                        kohaneRoomAnimator.SetTrigger("stand_loop02_trigger");
                        break;
                    case 2:
                        kohaneRoomAnimator.SetTrigger("stand_loop03_trigger");
                        break;
                }
                switch (Random.Range(0, 2))
                {
                    case 0:
                        kohaneRoomAnimator.SetTrigger("desk_keep_animation_trigger");
                        break;
                    case 1:
                        kohaneRoomAnimator.SetTrigger("desk_end_animation_trigger");
                        break;
                }
            }
            else
            {
                if (stateInfo.tagHash != Animator.StringToHash("desk_sit_loop") && !isAnimetionLot)
                {
                    isAnimetionLot = true;
                }
            }
            break;
        //鏡の時
        case (int)ANIME_PLACE.MIRROR:
            if (stateInfo.tagHash == Animator.StringToHash("stand_mirror") && isAnimetionLot)
            {
                isAnimetionLot = false;
                switch (Random.Range(0, 3))
                {
                    case 0:
                        kohaneRoomAnimator.SetTrigger("stand_loop01_trigger");
                        break;
                    case 1:
                        kohaneRoomAnimator.SetTrigger("stand_loop02_trigger");
                        break;
                    case 2:
                        kohaneRoomAnimator.SetTrigger("stand_loop03_trigger");
                        break;
                }
                // Six outcomes with equal odds; half of them are end triggers.
                switch (Random.Range(0, 6))
                {
                    case 0:
                        kohaneRoomAnimator.SetTrigger("mirror_one_revolution_trigger");
                        break;
                    case 1:
                        kohaneRoomAnimator.SetTrigger("mirror_piece_trigger");
                        break;
                    case 2:
                        kohaneRoomAnimator.SetTrigger("mirror_pause_trigger");
                        break;
                    case 3:
                        kohaneRoomAnimator.SetTrigger("mirror_end_trigger01");
                        break;
                    case 4:
                        kohaneRoomAnimator.SetTrigger("mirror_end_trigger02");
                        break;
                    case 5:
                        kohaneRoomAnimator.SetTrigger("mirror_end_trigger03");
                        break;
                }
            }
            else
            {
                if (stateInfo.tagHash != Animator.StringToHash("stand_mirror") && !isAnimetionLot)
                {
                    isAnimetionLot = true;
                }
            }
            break;
        default:
            break;
        }
    }

    //復帰時のアニメーション管理
    void ReturnCostumeChange()
    {
        // Runs for one step after OnClickKohaneViewEnd. It puts the model back at the origin
        // facing yaw 0, returns to costume mode and idles every prop.
        kohaneRoomAnimator.SetTrigger("start_stand");
        kohaneObject.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        kohaneObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        currentState = (int)ROOM_STATE.COSTUME_CHANGE;

        mouseAnimator.SetTrigger("mouse_stay_trigger");
        bookAnimator.SetTrigger("book_stay");
        chairAnimator.SetTrigger("chair_stay");
        dollAnimator.SetTrigger("doll_stay");
    }
    
    //ビューモードに入るときの移動場所のランダムに決める
    void LotteryAnimeTrigger()
    {
        // Picks 0 to 3 and moves off a repeat. A repeat of 3 becomes 2 and any other repeat goes
        // up by one. Example: if the previous place was DESK (2) and 2 is drawn, it becomes MIRROR
        // (3). The static previous value starts at 0, so on a fresh run a first draw of BED
        // becomes CHEST.
        int place = Random.Range(0, 4);
        if (beforeLotAnimeTrigger == place)
        {
            if (place == 3)
            {
                place--;
            }
            else
            {
                place++;
            }
        }
        // Resets the camera-switch buttons to the first one, so the cycle through
        // OnClickViewCamera1 to 3 starts over for each place.
        ViewCameraObject[0].SetActive(true);
        ViewCameraObject[1].SetActive(false);
        ViewCameraObject[2].SetActive(false);
        switch (place)
        {
            //ベッドの時
            case (int)ANIME_PLACE.BED:
                kohaneRoomAnimator.SetTrigger("start_bed_move");
                kohaneObject.transform.position = new Vector3(-0.54f, 0.0f, -0.15f);
                kohaneObject.transform.eulerAngles = new Vector3(0f, 270f, 0f);
                cameraObject.transform.position = new Vector3(0.4f, 1f, -0.2f);
                cameraObject.transform.eulerAngles = new Vector3(10f, 270f, 0f);
                break;
            //タンスの時
            case (int)ANIME_PLACE.CHEST:
                kohaneRoomAnimator.SetTrigger("start_chest_move");
                kohaneObject.transform.position = new Vector3(1.1f, 0.0f, -0.2f);
                kohaneObject.transform.eulerAngles = new Vector3(0f, 90f, 0f);
                cameraObject.transform.position = new Vector3(1.3f, 0.8f, -1.25f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                break;
                //机の時
            case (int)ANIME_PLACE.DESK:
                kohaneRoomAnimator.SetTrigger("start_desk_move");
                kohaneObject.transform.position = new Vector3(0.6f, 0.0f, -0.6f);
                kohaneObject.transform.eulerAngles = new Vector3(0f, -150f, 0f);
                cameraObject.transform.position = new Vector3(-1f, 0.9f, 0f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 130f, 0f);
                break;
            //鏡の時
            case (int)ANIME_PLACE.MIRROR:
                kohaneRoomAnimator.SetTrigger("start_mirror_move");
                kohaneObject.transform.position = new Vector3(-1.2f, 0.0f, 1.15f);
                kohaneObject.transform.eulerAngles = new Vector3(0f, -90f, 0f);
                cameraObject.transform.position = new Vector3(-1f, 0.8f, -0.5f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 0.0f, 0f);
                break;
            default:
                kohaneRoomAnimator.SetTrigger("view_start");
                kohaneObject.transform.position = new Vector3(0f, 0f, 0f);
                kohaneObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                cameraObject.transform.position = new Vector3(0f, 1f, 1.5f);
                cameraObject.transform.eulerAngles = new Vector3(7f, 180f, 0f);
                break;
        }
        // Both statics take the final place: the current one drives the handlers, and the previous
        // one blocks a repeat on the next draw.
        currentLotAnimeTrigger = place;
        beforeLotAnimeTrigger = place;
    }

    /// <summary>
    /// Keeps the chair, book and mouse in step with the character at the desk. Each prop is
    /// triggered only when it is not already in the matching tagged state, so the trigger is not
    /// set again on every step of a long state.
    /// </summary>
    void DeskAnimetion(AnimatorStateInfo stateInfo)
    {
        //机でアニメーション
        if (stateInfo.tagHash == Animator.StringToHash("desk_sit_down"))
        {
            chairStateInfo = chairAnimator.GetCurrentAnimatorStateInfo(0);
            if (chairStateInfo.tagHash != Animator.StringToHash("chair_sit_down"))
            {
                chairAnimator.SetTrigger("sit_down");
            }
        }
        
        if (stateInfo.tagHash == Animator.StringToHash("desk_stand_up"))
        {
            chairStateInfo = chairAnimator.GetCurrentAnimatorStateInfo(0);
            if (chairStateInfo.tagHash != Animator.StringToHash("chair_stand_up"))
            {
                chairAnimator.SetTrigger("stand_up");
            }
        }
        if (stateInfo.tagHash == Animator.StringToHash("desk_book_open"))
        {
            bookStateInfo = bookAnimator.GetCurrentAnimatorStateInfo(0);
            if (bookStateInfo.tagHash != Animator.StringToHash("book_open"))
            {
                bookAnimator.SetTrigger("book_open_trigger");
            }

            // The voice latches play a clip once per entry into the tagged state and re-arm when
            // the state ends. isVoice01 and isVoice02 are shared with the other place handlers,
            // but only one handler runs per step.
            if (!isVoice01)
            {
                voiceAudioSource.clip = voiceAnimationAudioClip[5];
                voiceAudioSource.Play();
                isVoice01 = true;
            }
        }
        else
        {
            isVoice01 = false;
        }

        if (stateInfo.tagHash == Animator.StringToHash("desk_book_close"))
        {
            bookStateInfo = bookAnimator.GetCurrentAnimatorStateInfo(0);
            if (bookStateInfo.tagHash != Animator.StringToHash("book_close"))
            {
                bookAnimator.SetTrigger("book_close_trigger");
            }
        }
        if (stateInfo.tagHash == Animator.StringToHash("desk_sit_loop"))
        {
            // The mouse prop starts unless its animator is already tagged with one of these four
            // states.
            bookStateInfo = mouseAnimator.GetCurrentAnimatorStateInfo(0);
            if (bookStateInfo.tagHash != Animator.StringToHash("mouse_start") && bookStateInfo.tagHash != Animator.StringToHash("stand_desk_end")
                && bookStateInfo.tagHash != Animator.StringToHash("desk_stand_up") && bookStateInfo.tagHash != Animator.StringToHash("desk_book_open"))
            {
                mouseAnimator.SetTrigger("mouse_start_trigger");
            }
            
            if (!isVoice02)
            {
                voiceAudioSource.clip = voiceAnimationAudioClip[6];
                voiceAudioSource.Play();
                isVoice02 = true;
            }
        }
        else
        {
            isVoice02 = false;
        }
    }

    /// <summary>
    /// Puts the doll into and out of the bed with the character's sleep states. Clip 4 plays on
    /// lying down and clip 0 on the yawn.
    /// </summary>
    void BedAnimetion(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.tagHash == Animator.StringToHash("bed_sleep_in"))
        {
            if (dollAnimator.GetCurrentAnimatorStateInfo(0).tagHash != Animator.StringToHash("doll_bed_in"))
            {
                dollAnimator.SetTrigger("doll_bed_in_trigger");
            }

            if (!isVoice01)
            {
                voiceAudioSource.clip = voiceAnimationAudioClip[4];
                voiceAudioSource.Play();
                isVoice01 = true;
            }
        }
        else
        {
            isVoice01 = false;
        }
        if (stateInfo.tagHash == Animator.StringToHash("bed_sleep_out"))
        {
            if (dollAnimator.GetCurrentAnimatorStateInfo(0).tagHash != Animator.StringToHash("doll_bed_out"))
            {
                dollAnimator.SetTrigger("doll_bed_out_trigger");
            }
        }
        if (stateInfo.tagHash == Animator.StringToHash("bed_akubi"))
        {
            if (!isVoice02)
            {
                voiceAudioSource.clip = voiceAnimationAudioClip[0];
                voiceAudioSource.Play();
                isVoice02 = true;
            }
        }
        else
        {
            isVoice02 = false;
        }
    }
    
    
    
	/// <summary>
	/// The chest has no props to drive, only voice. Clip 1 plays for the picture loop and clip 2
	/// for the figure loop.
	/// </summary>
	void ChestAnimetion(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.tagHash == Animator.StringToHash("picture_loop"))
        {
            if (!isVoice01)
            {
                voiceAudioSource.clip = voiceAnimationAudioClip[1];
                voiceAudioSource.Play();
                isVoice01 = true;
            }
        }
        else
        {
            isVoice01 = false;
        }
        if (stateInfo.tagHash == Animator.StringToHash("figure_loop"))
        {
            if (!isVoice02)
            {
                voiceAudioSource.clip = voiceAnimationAudioClip[2];
                voiceAudioSource.Play();
                isVoice02 = true;
            }
        }
        else
        {
            isVoice02 = false;
        }
	}
    
    /// <summary>
    /// The mirror uses all three latches, one for each of the three tagged poses, playing clips 7,
    /// 8 and 9.
    /// </summary>
    void MirrorAnimetion(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.tagHash == Animator.StringToHash("mirror_01"))
        {
            if (!isVoice01)
            {
                voiceAudioSource.clip = voiceAnimationAudioClip[7];
                voiceAudioSource.Play();
                isVoice01 = true;
            }
        }
        else
        {
            isVoice01 = false;
        }
        if (stateInfo.tagHash == Animator.StringToHash("mirror_02"))
        {
            if (!isVoice02)
            {
                voiceAudioSource.clip = voiceAnimationAudioClip[8];
                voiceAudioSource.Play();
                isVoice02 = true;
            }
        }
        else
        {
            isVoice02 = false;
        }
        if (stateInfo.tagHash == Animator.StringToHash("mirror_03"))
        {
            if (!isVoice03)
            {
                voiceAudioSource.clip = voiceAnimationAudioClip[9];
                voiceAudioSource.Play();
                isVoice03 = true;
            }
        }
        else
        {
            isVoice03 = false;
        }
    }

    private void cameraMove()
    {
        // Moves only while a cross-pad direction is held. Width and height are each -1, 0 or 1 and
        // set by the OnClickCrossbutton handlers.
        if (crossbuttonWidth != 0 || crossbuttonheight != 0)
        {
            // Euler y is in 0 to 360, so roteY is 180 minus the yaw except at exactly 0. Example:
            // yaw 180 gives roteY 0, so Left (width 1) adds 0.01 to x and Up adds 0.01 to y. Yaw
            // 270 gives roteY -90, so Left subtracts 0.01 from z.
            if (cameraObject.transform.eulerAngles.y > 0)
            {
                roteY = 180 - cameraObject.transform.eulerAngles.y;
            }
            else
            {
                roteY = cameraObject.transform.eulerAngles.y - 180;

            }
            // In the bed top view (OnClickViewCamera2), y is pinned at
            // the camera's height.
            if (!isBedTopView)
            {
                worldPos = new Vector3(crossbuttonWidth * Mathf.Cos(Mathf.PI / 180.0f * roteY) * 0.01f + cameraObject.transform.localPosition.x, crossbuttonheight * 0.01f + cameraObject.transform.localPosition.y, crossbuttonWidth * Mathf.Sin(Mathf.PI / 180.0f * roteY) * 0.01f + cameraObject.transform.localPosition.z);
            }
            else
            {
                worldPos = new Vector3(crossbuttonWidth * Mathf.Cos(Mathf.PI / 180.0f * roteY) * 0.01f + cameraObject.transform.localPosition.x, cameraObject.transform.localPosition.y, crossbuttonheight * Mathf.Sin(Mathf.PI / 180.0f * roteY) * 0.01f + cameraObject.transform.localPosition.z);
            }
            // A move is applied only if the whole new position stays inside the room box: x from
            // -1.5 to 1.5, y from 0.25 to 2.0 (not checked in the top view, which sits at 2), z
            // from -1.3 to 1.5. A step that would leave the box is dropped entirely, not clamped.
            if (worldPos.x > -1.5f && worldPos.x < 1.5f && (isBedTopView || worldPos.y > 0.25f && worldPos.y < 2.0f) && worldPos.z > -1.3f && worldPos.z < 1.5f)
            {
                cameraObject.transform.localPosition = worldPos;
            }
        }
    }

    private void cameraRotateMove()
    {
        // In the bed top view the joystick is not read and the pitch is not changed, so the
        // straight-down preset stays fixed.
        if (!isBedTopView)
        {
            JoyStickMove();
            float changeCammeravalueX = 0.0f;
            Vector3 cameraChange;

            // Each step adds -rotaValue.y times 0.1 to pitch and -rotaValue.x times 0.1 to yaw,
            // which is 0.4 degrees, but only after both axes have been set non-zero.
            cameraChange = new Vector3 (cameraObject.transform.eulerAngles.x + -rotaValue.y * 0.1f, cameraObject.transform.eulerAngles.y + -rotaValue.x * 0.1f, 0);
            if (rotaValue.x != 0 && rotaValue.y!= 0)
            {
                cameraObject.transform.eulerAngles = cameraChange;
            }

            // Maps pitch to -180 to 180 and clamps it between -40 and 42 degrees. Example: after a
            // step to 43, the value reads 43, the new x is over 42, and the pitch is set to 42. A
            // step to 319 reads as -41 and is set to 320, which is -40.
            if (cameraObject.transform.eulerAngles.x > 180) {
                changeCammeravalueX = cameraObject.transform.eulerAngles.x - 360;
            } else {
                changeCammeravalueX = cameraObject.transform.eulerAngles.x;
            }
                if (Mathf.Floor(changeCammeravalueX) < 0 && cameraChange.x < 320 && cameraChange.x > 180) {
                    cameraObject.transform.eulerAngles = new Vector3 (320f, cameraObject.transform.eulerAngles.y, cameraObject.transform.eulerAngles.z);
                } else if (Mathf.Floor(changeCammeravalueX) > 0 && cameraChange.x > 42 && cameraChange.x < 180) {
                    cameraObject.transform.eulerAngles = new Vector3 (42f, cameraObject.transform.eulerAngles.y, cameraObject.transform.eulerAngles.z);
                }
            }
    }

    //カメラのズームの処理
    private void cameraZoomMove()
    {
        // Pinch zoom counts only while both touches sit within 300 px horizontally and 400 px
        // vertically of the screen center. Any other touch count or position zeroes the zoom.
        float screenHalfValueX = Screen.width / 2;
        float screenHalfValueY = Screen.height / 2;
        float beganDistance = 0f;
        float currentDistance;
        //２点入力で取得していた場合
        if (Input.touchCount == 2)
        {
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);
            //タッチの範囲を設定
            if (touch0.position.x < screenHalfValueX + 300 && touch0.position.x > screenHalfValueX - 300 &&
                touch0.position.y < screenHalfValueY + 400 && touch0.position.y > screenHalfValueY - 400 &&
                touch1.position.x < screenHalfValueX + 300 && touch1.position.x > screenHalfValueX - 300 &&
                touch1.position.y < screenHalfValueY + 400 && touch1.position.y > screenHalfValueY - 400)
            {
                // beganDistance is a local reset to 0 on each call, so the zoom size in the branches
                // below equals the current finger distance. For example, a 300 px spread gives 300
                // × 0.0001 = 0.03 units per step.
                if (touch1.phase == TouchPhase.Began)
                {
                    // A new second touch only records a distance. No zoom is applied on that step,
                    // and distanceBefore is left as it was.
                    beganDistance = Vector3.Distance(touch0.position, touch1.position);
                }
                else if (touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
                {
                    currentDistance = Vector3.Distance(touch0.position, touch1.position);
                    // A change of 1 to 4 whole pixels since the last step counts as a tremor and
                    // gives STAY. A larger spread gives BACK and a larger pinch gives FRONT.
                    // Example: going from 200 to 210 px gives BACK.
                    if (Mathf.Floor(distanceBefore) == Mathf.Floor(currentDistance) + 1 ||
                        Mathf.Floor(distanceBefore) == Mathf.Floor(currentDistance) + 2 ||
                        Mathf.Floor(distanceBefore) == Mathf.Floor(currentDistance) + 3 ||
                        Mathf.Floor(distanceBefore) == Mathf.Floor(currentDistance) + 4 ||
                        Mathf.Floor(distanceBefore) == Mathf.Floor(currentDistance) - 1 ||
                        Mathf.Floor(distanceBefore) == Mathf.Floor(currentDistance) - 2 ||
                        Mathf.Floor(distanceBefore) == Mathf.Floor(currentDistance) - 3 ||
                        Mathf.Floor(distanceBefore) == Mathf.Floor(currentDistance) - 4)
                    {
                        zoomMoveState = (int)ZOOM_MOVE_STAYTE.STAY;
                    }
                    else if (Mathf.Floor(distanceBefore) < Mathf.Floor(currentDistance))
                    {
                        zoomMoveState = (int)ZOOM_MOVE_STAYTE.BACK;
                    }
                    else if (Mathf.Floor(distanceBefore) > Mathf.Floor(currentDistance))
                    {
                        zoomMoveState = (int)ZOOM_MOVE_STAYTE.FRONT;

                    }
                    else
                    {
                        zoomMoveState = (int)ZOOM_MOVE_STAYTE.STAY;
                    }
                    switch (zoomMoveState)
                    {
                        case (int)ZOOM_MOVE_STAYTE.BACK:
                            // BACK makes zoomValue negative. Example: a 300 px spread gives -300.
                            zoomValue = -(currentDistance - beganDistance);
                            break;
                        case (int)ZOOM_MOVE_STAYTE.FRONT:
                            zoomValue = currentDistance - beganDistance;
                            break;
                        case (int)ZOOM_MOVE_STAYTE.STAY:
                            zoomValue = 0f;
                            break;
                    }
                    distanceBefore = currentDistance;
                }
            }
            else
            {
                zoomValue = 0f;
            }
        }
        else
        {
            zoomValue = 0f;
        }
        // Both tests always pass for angles in 0 to 360, so zoomRoteY is 270 minus yaw and
        // zoomRoteX is 90 minus pitch. Example: yaw 180 and pitch 0 give 90 and 90, so cos is 0
        // and sin is 1, and zoomValue -300 moves z by -0.03, which is the camera's facing
        // direction at that yaw.
        if (cameraObject.transform.eulerAngles.y + 90f > 0f) {
            zoomRoteY = 180 - cameraObject.transform.eulerAngles.y + 90f;
        } else {
            zoomRoteY = cameraObject.transform.eulerAngles.y - 180 + 90f;
        }
        if (cameraObject.transform.eulerAngles.x + 90f > 0f) {
            zoomRoteX = -cameraObject.transform.eulerAngles.x + 90f;
        } else {
            zoomRoteX = -cameraObject.transform.eulerAngles.x + 90f;
        }


        if (zoomValue != 0f)
        {
            //カメラONになる前のズーム操作
            if (!isBedTopView)
            {
                worldZoom = new Vector3 (zoomValue * Mathf.Cos (Mathf.PI / 180.0f * zoomRoteY) * 0.0001f + cameraObject.transform.localPosition.x, zoomValue * Mathf.Cos (Mathf.PI / 180.0f * zoomRoteX) * 0.0001f + cameraObject.transform.localPosition.y, zoomValue * Mathf.Sin (Mathf.PI / 180.0f * zoomRoteY) * 0.0001f + cameraObject.transform.localPosition.z);
            }
            else
            {
                worldZoom = new Vector3 (zoomValue * Mathf.Cos (Mathf.PI / 180.0f * zoomRoteY) * 0.0001f + cameraObject.transform.localPosition.x, cameraObject.transform.localPosition.y, zoomValue * Mathf.Sin (Mathf.PI / 180.0f * zoomRoteY) * 0.0001f + cameraObject.transform.localPosition.z);
            }
            // Uses the same room bounds as cameraMove. A zoom step that leaves the box is dropped.
            if (worldZoom.x > -1.5f && worldZoom.x < 1.5f && (isBedTopView || worldZoom.y > 0.25f && worldZoom.y < 2.0f) && worldZoom.z > -1.3f && worldZoom.z < 1.5f)
            {
                cameraObject.transform.localPosition = worldZoom;
            }
        }
	}

	/// <summary>
	/// Places the knob at mousePosition and turns its offset into rotaValue signs. The knob is then
	/// pulled back to at most 100 units from the base. Example: an offset of (300, 400) has length
	/// 500, so the knob is placed at base plus (60, 80), and rotaValue becomes (4, -4).
	/// </summary>
	public void JoyStickMove(){
		if (isjoyStickMove) {
			joystick.transform.position = mousePosition;
			Vector3 pos = joystick.transform.position;
			Vector3 base_pos = joystick_back.transform.position;
			Vector3 diff = new Vector3 (0, 0, 0);
			diff.x = (joystick.transform.position.x - base_pos.x);
			diff.y = (joystick.transform.position.y - base_pos.y);

			if (diff.x > 0f) {
				rotaValue.x = 4f;
			}
			if (diff.x < 0f) {
				rotaValue.x = -4f;
			}

			if (diff.y > 0f) {
				rotaValue.y = -4f;
			}
			if (diff.y < 0f) {
				rotaValue.y = 4f;
			}
			float r = 100;
			float t = Vector3.Distance (joystick.transform.position, base_pos);
			if (t > r) {
				float v = Mathf.Atan2 (diff.y, diff.x);
				t = r;
				pos.x = t * Mathf.Cos (v) + joystick_back.transform.position.x;
				pos.y = t * Mathf.Sin (v) + joystick_back.transform.position.y;
			}
			joystick.transform.position = pos;
		}
	}

    public void OnClickJoyStickBegin()
    {
        // A fresh press clears any rotation and knob position left from the last drag.
        rotaValue = new Vector3(0f, 0f, 0f);
        mousePosition = new Vector3(0f, 0f, 0f);
        isjoyStickMove = true;
        isPushjoyStick = true;
        touchCount = Input.touchCount - 1;
    }

    public void OnClickJoyStick()
    {
        isjoyStickMove = true;
        isPushjoyStick = true;
        touchCount = Input.touchCount - 1;
    }
	/// <summary>
	/// Releasing the joystick snaps the knob home and stops rotation. Without this, rotaValue would
	/// keep its last signs.
	/// </summary>
	public void OnClickJoyStickNonEnter(){
		joystick.transform.position = joystick_back.transform.position;
		rotaValue = new Vector3 (0f, 0f, 0f);
		isjoyStickMove = false;
		isPushjoyStick = false;
	}

    //着せ替えモードへの移行する。
    public void OnClickKohaneBox()
    {
        // Saves the costume, its four power values and a server sync before leaving for the
        // costume scene.
        SaveManager.saveCurrentCostume(CostumeChenge.costumeChange);
        SaveManager.saveCostumePowreSpeed(TouchCostumeButton.speedLevel);
        SaveManager.saveCostumePowreJump(TouchCostumeButton.jumpLevel);
        SaveManager.saveCostumePowreTime(TouchCostumeButton.time);
        SaveManager.saveCostumePowreLife(TouchCostumeButton.life);
        ServerSynchronizer.Save();
        StartCoroutine(LoadSceneKhaneBox());
    }
    IEnumerator LoadSceneKhaneBox()
    {
        NowLoadingSimple.Show();
        // With allowSceneActivation false, Unity stops progress at 0.9 until activation is
        // allowed. The loop waits for that point, and the overlay then stays up for 2 more seconds
        // before the switch.
        AsyncOperation asyncState = Application.LoadLevelAsync("SceneKohaneBox");
        asyncState.allowSceneActivation = false;
        while (asyncState.progress < 0.9f)
        {
            yield return null;
        }
        yield return new WaitForSeconds(2);
        asyncState.allowSceneActivation = true;
        yield return asyncState;
    }
    //ビューモードに入る
    public void OnClickKohaneView()
    {
        // Starts view mode from costume mode. It triggers the view start animation, slides the UI
        // out, plays the entry voice and clears all voice latches. The next FixedUpdate runs
        // ViewModeIn.
        kohaneObject = GameObject.Find("Model");
        kohaneRoomAnimator = kohaneObject.GetComponent<Animator>();
        kohaneRoomAnimator.SetTrigger("view_start");
        panelAnimator.SetTrigger("ui_out");
        currentState = (int)ROOM_STATE.VIEW_MODE_IN;

        voiceAudioSource.clip = voiceAudioClip;
        voiceAudioSource.Play();
        isVoice01 = false;
        isVoice02 = false;
        isVoice03 = false;

        ViewCameraObject[0].SetActive(true);
        ViewCameraObject[1].SetActive(false);
        ViewCameraObject[2].SetActive(false);
    }
    //ビューモードを終了させる
    public void OnClickKohaneViewEnd()
    {
        // Restores speed 1 because view mode can end while PauseCamera has the animators frozen.
        // The camera goes back to the costume-mode shot at (0, 1, 1.5) facing yaw 180.
        bookAnimator.speed = 1.0f;
        dollAnimator.speed = 1.0f;
        chairAnimator.speed = 1.0f;
        mouseAnimator.speed = 1.0f;
        kohaneRoomAnimator.speed = 1.0f;
        cameraObject.transform.position = new Vector3(0f, 1f, 1.5f);
        cameraObject.transform.eulerAngles = new Vector3(7f, 180f, 0f);
        panelAnimator.SetTrigger("ui_in");
        currentState = (int)ROOM_STATE.RETURN_COSTUME_CHANGE;
        ispauseCamera = false;
        isBedTopView = false;
        // Clearing the static latches and the info flag makes the next view session draw afresh
        // and show the controls help again on its first pause.
        isAnimetionLot = false;
        isAnimetionLot02 = false;
        isShowSousaInfo = false;
        crossbuttonImage.SetActive(false);
        joystick_back.SetActive(false);
        PauseModeNow.SetActive(false);
        ViewModeNow.SetActive(true);
        ShareButton.SetActive(false);
        isVoice01 = false;
        isVoice02 = false;
        isVoice03 = false;
    }
    //決定
    public void OnClickDecisionButton()
    {
        openDecisionDialogObject.SetActive(true);
    }
    /// <summary>
    /// Confirming saves the same costume data as OnClickKohaneBox, then loads the world scene.
    /// OnClickReturnWorldButton loads the world scene without saving.
    /// </summary>
    public void OnClickDecisionYesButton()
    {
        SaveManager.saveCurrentCostume(CostumeChenge.costumeChange);
        SaveManager.saveCostumePowreSpeed(TouchCostumeButton.speedLevel);
        SaveManager.saveCostumePowreJump(TouchCostumeButton.jumpLevel);
        SaveManager.saveCostumePowreTime(TouchCostumeButton.time);
        SaveManager.saveCostumePowreLife(TouchCostumeButton.life);
        ServerSynchronizer.Save();
        openDecisionDialogObject.SetActive(false);
        StartCoroutine(LoadSceneWorld());
    }
    public void OnClickDecisionNoButton()
    {
        openDecisionDialogObject.SetActive(false);
    }
    //ワールドの戻る
    public void OnClickReturnWorldButton()
    {
        StartCoroutine(LoadSceneWorld());
    }
    IEnumerator LoadSceneWorld()
    {
        NowLoadingSimple.Show();
        // Same two-phase load as LoadSceneKhaneBox but with a 1 second hold. The music player is
        // destroyed only at the moment the new scene is about to activate.
        AsyncOperation asyncState = Application.LoadLevelAsync("SceneWorld");
        asyncState.allowSceneActivation = false;
        while (asyncState.progress < 0.9f)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1);
        EraseBgm();
        asyncState.allowSceneActivation = true;
        yield return asyncState;
    }
    //1番目の2人称、3人称切り替え
    public void OnClickViewCamera1()
    {
        // The three camera buttons form a cycle: button 1 shows 2, button 2 shows 3, and button 3
        // shows 1 again. Each sets a preset shot for the current place.
        ViewCameraObject[0].SetActive(false);
        ViewCameraObject[1].SetActive(true);
        isBedTopView = false;
        switch (currentLotAnimeTrigger)
        {
            //ベッドの時
            case (int)ANIME_PLACE.BED:
                cameraObject.transform.position = new Vector3(-0.5f, 1f, 1.3f);
                cameraObject.transform.eulerAngles = new Vector3(10f, 200f, 0f);
                break;
            //タンスの時
            case (int)ANIME_PLACE.CHEST:
                cameraObject.transform.position = new Vector3(0f, 0.8f, -0.15f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            //机の時
            case (int)ANIME_PLACE.DESK:
                cameraObject.transform.position = new Vector3(0.15f, 0.9f, -1.25f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                break;
            //鏡の時
            case (int)ANIME_PLACE.MIRROR:
                cameraObject.transform.position = new Vector3(0f, 0.8f, 0.5f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 280f, 0f);
                break;
            default:
                cameraObject.transform.position = new Vector3(0f, 1f, 1.5f);
                cameraObject.transform.eulerAngles = new Vector3(7f, 180f, 0f);
                break;
        }
    }
    //２番目の２人称、３人称の切り替え
    public void OnClickViewCamera2()
    {
        ViewCameraObject[1].SetActive(false);
        ViewCameraObject[2].SetActive(true);
        isBedTopView = false;
        switch (currentLotAnimeTrigger)
        {
            //ベッドの時
            case (int)ANIME_PLACE.BED:
                // This preset looks straight down (pitch 90) from y 2. That height is outside
                // the move box, which tops out below 2.0, so cameraMove and zoom keep y and
                // check only x and z in this view.
                isBedTopView = true;
                cameraObject.transform.position = new Vector3(-1f, 2f, -0.5f);
                cameraObject.transform.eulerAngles = new Vector3(90f, 180f, 0f);
                break;
            //タンスの時
            case (int)ANIME_PLACE.CHEST:
                cameraObject.transform.position = new Vector3(0f, 0.8f, 0.8f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 130f, 0f);
                break;
            //机の時
            case (int)ANIME_PLACE.DESK:
                cameraObject.transform.position = new Vector3(1.4f, 1f, 0f);
                cameraObject.transform.eulerAngles = new Vector3(0f, -130f, 0f);
                break;
            //鏡の時
            case (int)ANIME_PLACE.MIRROR:
                cameraObject.transform.position = new Vector3(-0.5f, 0.8f, 1.45f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 220f, 0f);
                break;
            default:
                cameraObject.transform.position = new Vector3(0f, 1f, 1.5f);
                cameraObject.transform.eulerAngles = new Vector3(7f, 180f, 0f);
                break;
        }

    }
    //３番目の２人称、３人称の切り替え
    public void OnClickViewCamera3()
    {
        ViewCameraObject[2].SetActive(false);
        ViewCameraObject[0].SetActive(true);
        isBedTopView = false;
        // For bed, desk and mirror this preset is the same shot LotteryAnimeTrigger sets on
        // arrival. The chest preset differs from the arrival shot.
        switch (currentLotAnimeTrigger)
        {
            //ベッドの時
            case (int)ANIME_PLACE.BED:
                cameraObject.transform.position = new Vector3(0.4f, 1f, -0.2f);
                cameraObject.transform.eulerAngles = new Vector3(10f, 270f, 0f);
                break;
            //タンスの時
            case (int)ANIME_PLACE.CHEST:
                cameraObject.transform.position = new Vector3(1.45f, 0.8f, -0.9f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                break;
            //机の時
            case (int)ANIME_PLACE.DESK:
                cameraObject.transform.position = new Vector3(-1f, 0.9f, 0f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 130f, 0f);
                break;
            //鏡の時
            case (int)ANIME_PLACE.MIRROR:
                cameraObject.transform.position = new Vector3(-1f, 0.8f, -0.5f);
                cameraObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                break;
            default:
                cameraObject.transform.position = new Vector3(0f, 1f, 1.45f);
                cameraObject.transform.eulerAngles = new Vector3(7f, 180f, 0f);
                break;
        }
    }
    //操作説明ボタン
    public void OnClickCameraInfo()
    {
        // Only hides the controls help. PauseCamera shows it once per view session.
        sousaInfo.SetActive(false);
    }
    //カメラをボタンで止める
    public void PauseCamera()
    {
        //動作中なら
        if (!ispauseCamera)
        {
            // The static flag limits the help panel to the first pause after Start or after
            // leaving view mode.
            if (!isShowSousaInfo)
            {
                sousaInfo.SetActive(true);
                isShowSousaInfo = true;
            }
            bookAnimator.speed = 0;
            mouseAnimator.speed = 0;
            dollAnimator.speed = 0;
            chairAnimator.speed = 0;
            kohaneRoomAnimator.speed = 0;
            ispauseCamera = true;
            PauseModeNow.SetActive(true);
            ViewModeNow.SetActive(false);
            crossbuttonImage.SetActive(true);
            rotaValue = new Vector3(0f, 0f, 0f);
            joystick_back.SetActive(true);
            ShareButton.SetActive(true);
        }
        //停止中なら
        else
        {
            bookAnimator.speed = 1;
            mouseAnimator.speed = 1;
            dollAnimator.speed = 1;
            chairAnimator.speed = 1;
            kohaneRoomAnimator.speed = 1;
            ispauseCamera = false;
            PauseModeNow.SetActive(false);
            ViewModeNow.SetActive(true);
            crossbuttonImage.SetActive(false);
            joystick_back.SetActive(false);
            ShareButton.SetActive(false);
        }

    }
    
    /// <summary>
    /// Each direction sets one axis to plus or minus 1 and zeroes the other, so the pad never moves
    /// diagonally. Left is +1 width and Right is -1. Releasing sets both axes to 0, which stops
    /// cameraMove.
    /// </summary>
    public void OnClickCrossbuttonNon()
    {
        isPushCrossButton = false;
        crossbuttonheight = 0;
        crossbuttonWidth = 0;
    }
    public void OnClickCrossbuttonUp()
    {
        isPushCrossButton = true;
        crossbuttonheight = 1;
        crossbuttonWidth = 0;
    }
    public void OnClickCrossbuttonDown()
    {
        isPushCrossButton = true;
        crossbuttonheight = -1;
        crossbuttonWidth = 0;
    }
    public void OnClickCrossbuttonLeft()
    {
        isPushCrossButton = true;
        crossbuttonWidth = 1;
        crossbuttonheight = 0;
    }
    public void OnClickCrossbuttonRight()
    {
        isPushCrossButton = true;
        crossbuttonWidth = -1;    
        crossbuttonheight = 0;
    }

    public void OnClickShareButton()
    {
        StartCoroutine(Share());
    }

    IEnumerator Share()
    {
        var saveFileName = "image.png";

        string imagePath = Application.persistentDataPath + "/" + saveFileName;


        // Moves the share button 1136 units to the left and waits for the end of the frame so the
        // rendered image is ready for capture. The button's earlier position is kept to put it
        // back.
        var shareButtonRectTransform = shareButton.GetComponent<RectTransform>();
        var sharedButtonOriginPosition = shareButtonRectTransform.anchoredPosition;
        shareButtonRectTransform.anchoredPosition = new Vector2(-1136, 0);
        yield return new WaitForEndOfFrame();
        // The screenshot file is written later, not during this call, and this code reads it back
        // from persistentDataPath. The loop waits until the file exists with a non-zero size
        // before passing it on, so an earlier share's file is removed first. A phone writes a
        // bare name under persistentDataPath; other platforms need the full path.
        System.IO.File.Delete(imagePath);
        Application.CaptureScreenshot(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ? saveFileName : imagePath);
        shareButtonRectTransform.anchoredPosition = sharedButtonOriginPosition;

        NowLoadingSimple.Show();
        // Polls every 0.1 seconds until the screenshot file exists and is not empty, with the
        // loading overlay shown meanwhile.
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            System.IO.FileInfo fi = new System.IO.FileInfo(imagePath);
            if (fi != null && fi.Exists && fi.Length > 0)
            {
                break;
            }
        }

		string url = "https://play.google.com/store/apps/details?id=com.example.hopping_girl2";

		// The image is handed to the share sheet only on Android and iOS. On other platforms the
		// file is captured and the overlay is hidden without sharing.
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				SocialConnector.Share("こはねの部屋 #こはね #ホッピングガールこはねちゃん ", url, imagePath);
				break;
			case RuntimePlatform.IPhonePlayer:
				SocialConnector.Share("こはねの部屋 #こはね #ホッピングガールこはねちゃん ", url, imagePath);
				break;
			default:
				break;
		}
        NowLoadingSimple.Hide();
	}

    //小羽の特殊アイテムを配布する
    public void presentSpecialItems() {
        //スケボー小羽のアイテムは配布したか
        if (!SaveManager.loadGetCostume(25)) {
            itemGetWindow.SetActive(true);
            //全身アイテム小羽 ID25
            SaveManager.saveGetCostume(25);
            //小羽に１００００コインをもらう
            SaveManager.addCoinCount(10000);
            //小羽に３つずつアイテムをもらう
            SaveManager.saveGetStand();
            SaveManager.saveGetHopupTimer();
            //UpTDrink
            SaveManager.saveGetUpTDrink();
            SaveManager.saveGetCoinWorld();
        } else {
            itemGetWindow.SetActive(false);
        }
    }
    // 特殊アイテム配布アレンジはOKボタンで閉じる
    public void OnClickItemGetOkButton() {
        // Closes the bundle window; the items were already saved when it opened.
        itemGetWindow.SetActive(false);
    }
}
