/*
 * Drives a hopping player character from Unity's physics callbacks. Each FixedUpdate step
 * dispatches on playerState: it smooths joypad input into axis_x/axis_z, caps horizontal speed,
 * keeps the camera following, checks for falling below the stage, and counts down the combo
 * window. When the player comes down onto a trigger tagged Panel or Goal, OnTriggerEnterPanel
 * picks jumpVector and jump_type from the panel kind and updates levels, combo, lives, voice and
 * effects. ReserveJump then starts a coroutine that applies the impulse after adjusting the
 * Rigidbody constraints. The Goal and Finish triggers move playerState into the goal sequence, and
 * BGM clips are switched by stage, remaining time and no-damage mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{              
    /// <summary>
    /// Chooses which branch FixedUpdate runs each physics step. Trigger handlers, coroutines and
    /// the public Start/GameOver/Continue methods all change it.
    /// </summary>
    PLAYER_STATE playerState;
    /// <summary>
    /// Second condition in IsPrecipitate, next to the y threshold. In this class it is only ever
    /// set to true, in Initialize and Precipitate.
    /// </summary>
    public bool fall_flag;

    /// <summary>
    /// Respawn anchor: Precipitate puts the player 3 units above this point after a fall that
    /// leaves lives remaining.
    /// </summary>
    public Vector3 recoveryPanelPosition;
    /// <summary>
    /// Last panel landed on. A RETURN panel aims its launch back at this point, and a skull hit
    /// stores it with y forced to 1.5.
    /// </summary>
    private Vector3 previousPanelPosition;

    /// <summary>
    /// Recorded just before a life is lost, so readers of causeOfDeath see the reason for the most
    /// recent miss.
    /// </summary>
    public enum CauseOfDeath
    {
        Fall,
        SkullPanel,
        TimeUp,
    }
    /// <summary>
    /// Consecutive positive-panel count. IncrementCombo raises it and refreshes the window,
    /// MonitorCombo counts the window down, and CutCombo zeroes both.
    /// </summary>
    public int currentCombo;
    public int longestCombo { get; private set; }
    /// <summary>
    /// Seconds left before the combo breaks. Each IncrementCombo resets it to
    /// TIME_OF_COMBO_CHAINABLE (5).
    /// </summary>
    private float timeOfComboChaninable;
    readonly float TIME_OF_COMBO_CHAINABLE = 5f;

    public CauseOfDeath causeOfDeath { get; private set; }

    /// <summary>
    /// Impulse handed to the Jump or ForcedlyFall coroutine. OnTriggerEnterPanel sets it just
    /// before ReserveJump reads jump_type.
    /// </summary>
    Vector3 jumpVector;
    /// <summary>
    /// Smoothed copy of the joypad axes written by JoystickControl. CutoutSpeed scales both the
    /// speed cap and the applied force by it.
    /// </summary>
    float axis_x;
    float axis_z;

    /// <summary>
    /// True from ReserveJump until 0.25 s after the impulse in Jump. While set, further panel
    /// contacts are ignored so impulses do not stack.
    /// </summary>
    bool isReservedJump; //コルーチンの単発発動用フラグ

    /// <summary>
    /// Index into JUMP_POWER and the arrow move tables, each of which has 10 entries. The Range
    /// attribute limits it only in the inspector; code paths clamp it to jumpLevelMax or 0.
    /// </summary>
    [SerializeField, Range(0, 9)]
    int jumpLevel;

    /// <summary>
    /// Index into NORMAL_MOVE_SPEED_LIMIT, ACCELERATING_POWER and arrowSpeedLimit, all of which
    /// have 10 entries.
    /// </summary>
    [Range(0, 9), SerializeField]
    int speedLevel;

    /// <summary>
    /// Upper caps for the panel and button increments. Initialize sets them to 6, or to 9 when the
    /// drink flag is saved; they are compared against the int levels.
    /// </summary>
    float jumpLevelMax = 6f;
    float speedLevelMax = 6f;

    /// <summary>
    /// Per-level tables. For example, at speedLevel 3 the plain speed cap is 6 and the force factor
    /// is 4.0; at jumpLevel 3 the plain jump impulse is 210 upward.
    /// </summary>
    readonly float[] JUMP_POWER = { 190.0f, 200.0f, 205.0f, 210.0f, 220.0f, 240.0f, 260.0f, 280.0f, 300.0f, 320.0f };
    readonly float[] ACCELERATING_POWER = { 2.5f, 3.0f, 3.5f, 4.0f, 4.5f, 5.0f, 5.5f, 6.0f, 6.5f, 7.0f };
    readonly float[] NORMAL_MOVE_SPEED_LIMIT = { 3.0f, 4.0f, 5.0f, 6.0f, 7.0f, 8.0f, 9.0f, 10.0f, 11.0f, 12.0f };
    readonly float[] ARROW_MOVE_SPEED_LIMIT = { 3.0f, 4.0f, 5.0f, 6.0f, 7.0f, 8.0f, 9.0f, 10.0f, 11.0f, 12.0f };
    /// <summary>
    /// Arrow impulses: a fixed horizontal push (here 200 toward -x) with a vertical part that grows
    /// with jumpLevel. The DOUBLE_ tables use 500 instead of 200.
    /// </summary>
    readonly Vector3[] LEFT_MOVE = {
        new Vector3(-200f, 180, 0),
        new Vector3(-200f, 200f, 0),
        new Vector3(-200f, 220f, 0),
        new Vector3(-200f, 250f, 0),
        new Vector3(-200f, 280f, 0),
        new Vector3(-200f, 310f, 0),
        new Vector3(-200f, 350f, 0),
        new Vector3(-200f, 370f, 0),
        new Vector3(-200f, 390f, 0),
        new Vector3(-200f, 400f, 0)
    };

    readonly Vector3[] UP_MOVE = {
        new Vector3(0, 180f, 200f),
        new Vector3(0, 200f, 200f),
        new Vector3(0, 220f, 200f),
        new Vector3(0, 250f, 200f),
        new Vector3(0, 280f, 200f),
        new Vector3(0, 310f, 200f),
        new Vector3(0, 350f, 200f),
        new Vector3(0, 370f, 200f),
        new Vector3(0, 390f, 200f),
        new Vector3(0, 400f, 200f)
    };
    readonly Vector3[] DOWN_MOVE =
    {
        new Vector3(0f,180f,-200),
        new Vector3(0f,200f,-200),
        new Vector3(0f,220f,-200),
        new Vector3(0f,250f,-200),
        new Vector3(0f,280f,-200),
        new Vector3(0f,310f,-200),
        new Vector3(0f,350f,-200),
        new Vector3(0f,370f,-200),
        new Vector3(0f,390f,-200),
        new Vector3(0f,400f,-200),
    };
    readonly Vector3[] RIGHT_MOVE =
    {
        new Vector3(200,180f,0),
        new Vector3(200,200f,0),
        new Vector3(200,220f,0),
        new Vector3(200,250f,0),
        new Vector3(200,280f,0),
        new Vector3(200,310f,0),
        new Vector3(200,350f,0),
        new Vector3(200,370f,0),
        new Vector3(200,390f,0),
        new Vector3(200,400f,0),
    };
    readonly Vector3[] DOUBLE_UP_MOVE =
    {
        new Vector3(0f,180,500),
        new Vector3(0f,200,500),
        new Vector3(0f,220,500),
        new Vector3(0f,250,500),
        new Vector3(0f,280,500),
        new Vector3(0f,310,500),
        new Vector3(0f,350,500),
        new Vector3(0f,370,500),
        new Vector3(0f,390,500),
        new Vector3(0f,400,500),
    };
    readonly Vector3[] DOUBLE_DOWN_MOVE =
    {
        new Vector3(0f,180f,-500),
        new Vector3(0f,200f,-500),
        new Vector3(0f,220f,-500),
        new Vector3(0f,250f,-500),
        new Vector3(0f,280f,-500),
        new Vector3(0f,310f,-500),
        new Vector3(0f,350f,-500),
        new Vector3(0f,370f,-500),
        new Vector3(0f,390f,-500),
        new Vector3(0f,400f,-500),
    };
    readonly Vector3[] DOUBLE_LEFT_MOVE = {
        new Vector3(-500,180,0f),
        new Vector3(-500,200,0f),
        new Vector3(-500,220,0f),
        new Vector3(-500,250,0f),
        new Vector3(-500,280,0f),
        new Vector3(-500,310,0f),
        new Vector3(-500,350,0f),
        new Vector3(-500,370,0f),
        new Vector3(-500,390,0f),
        new Vector3(-500,400,0f)
    };

    readonly Vector3[] DOUBLE_RIGHT_MOVE =
    {
        new Vector3(500,180,0),
        new Vector3(500,200,0),
        new Vector3(500,220,0),
        new Vector3(500,250,0),
        new Vector3(500,280,0),
        new Vector3(500,310,0),
        new Vector3(500,350,0),
        new Vector3(500,370,0),
        new Vector3(500,390,0),
        new Vector3(500,400,0),
    };
    /// <summary>
    /// Impulse for power-up, coin and similar panels. It is the same upward push whatever jumpLevel
    /// is.
    /// </summary>
    readonly Vector3 SP_PANEL_JUMP = new Vector3(0, 230, 0);
    readonly Vector3 BROOM_PANEL_JUMP = new Vector3(0f, 250f, 0f);


    /// <summary>
    /// Only the y of this vector is used: IsPrecipitate reports a fall once the player drops below
    /// y = -30.
    /// </summary>
    Vector3 fall_judge_position = new Vector3(0, -30, 0);
    bool falling;
    /// <summary>
    /// Found on the GameMain object in Start; JoystickControl reads its value and touched fields.
    /// </summary>
    private HoppingJoypad joypad;

    /// <summary>
    /// Lerp factors per physics step: 0.04 while touched makes a slow ramp-up (0 toward 1 gives
    /// 0.04, then 0.0784), and 0.5 when released halves the remaining axis every step.
    /// </summary>
    private float joypadSensitivityPositive = 0.04f;
    private float joypadSensitivityNegative = 0.5f;
    /// <summary>
    /// Set per landing. CutoutSpeed uses it to pick the speed cap, and ReserveJump uses it to
    /// choose between the normal jump and the forced-fall path.
    /// </summary>
    JUMP_TYPE jump_type;
    private GOAL_STEP goalStep;

    /// <summary>
    /// Animator trigger per panel kind, read with the indexer after a landing. A kind missing from
    /// the table would throw KeyNotFoundException.
    /// </summary>
    readonly Dictionary<Panel.KIND, string> dictionaryOfJumpAnimatiorn = new Dictionary<Panel.KIND, string>()
    {
        {Panel.KIND.NORMAL,"Jump"},
        {Panel.KIND.JUMP_UP,"Spin"},
        {Panel.KIND.JUMP_DOWN,"Spin"},
        {Panel.KIND.SPEED_UP,"Spin"},
        {Panel.KIND.SPEED_DOWN,"Spin"},
        {Panel.KIND.ARROW_RANDOM,"Jump"},
        {Panel.KIND.ARROW_LEFT,"Leftflip"},
        {Panel.KIND.ARROW_UP,"Frontflip"},
        {Panel.KIND.ARROW_DOWN,"Backflip"},
        {Panel.KIND.ARROW_RIGHT,"Rightflip"},
        {Panel.KIND.ARROW_DOUBLE_UP,"DoubleForward"},
        {Panel.KIND.TIME_UP,"Spin"},
        {Panel.KIND.TIME_DOWN,"Spin"},
        {Panel.KIND.LIFE,"Spin"},
        {Panel.KIND.DOKURO,"Damage"},
        {Panel.KIND.Ice,"Ice"},
        {Panel.KIND.COIN,"Spin"},
        {Panel.KIND.LV_UP,"Spin"},
        {Panel.KIND.MIDIUM_BOSS,"Jump"},
        {Panel.KIND.BIG_BOSS,"Jump"},
        {Panel.KIND.BROOM,"Warp"},
        {Panel.KIND.RETURN,"Jump"},
        {Panel.KIND.PLATINM_COIN,"Spin"},
        {Panel.KIND.START,"Jump"},
        {Panel.KIND.BLANK,"Damage"},
        {Panel.KIND.PITFALL,"Damage"},
        {Panel.KIND.GOAL,"Jump"},
        {Panel.KIND.NO_DAMAGE,"Jump"},
        { Panel.KIND.ARROW_DOUBLE_RIGHT, "Rightflip" },
        { Panel.KIND.ARROW_DOUBLE_DOWN, "Backflip" },
        { Panel.KIND.ARROW_DOUBLE_LEFT , "Leftflip" },
    };

    /// <summary>
    /// Used instead of the table above while isNodamage is true. The only differing entry is
    /// DOKURO, which plays "Jump" rather than "Damage".
    /// </summary>
    readonly Dictionary<Panel.KIND, string> dictionaryOfJumpAnimatiornMinusPanel = new Dictionary<Panel.KIND, string>()
    {
        {Panel.KIND.NORMAL,"Jump"},
        {Panel.KIND.JUMP_UP,"Spin"},
        {Panel.KIND.JUMP_DOWN,"Spin"},
        {Panel.KIND.SPEED_UP,"Spin"},
        {Panel.KIND.SPEED_DOWN,"Spin"},
        {Panel.KIND.ARROW_RANDOM,"Jump"},
        {Panel.KIND.ARROW_LEFT,"Leftflip"},
        {Panel.KIND.ARROW_UP,"Frontflip"},
        {Panel.KIND.ARROW_DOWN,"Backflip"},
        {Panel.KIND.ARROW_RIGHT,"Rightflip"},
        {Panel.KIND.ARROW_DOUBLE_UP,"DoubleForward"},
        {Panel.KIND.TIME_UP,"Spin"},
        {Panel.KIND.TIME_DOWN,"Spin"},
        {Panel.KIND.LIFE,"Spin"},
        {Panel.KIND.DOKURO,"Jump"},
        {Panel.KIND.Ice,"Ice"},
        {Panel.KIND.COIN,"Spin"},
        {Panel.KIND.LV_UP,"Spin"},
        {Panel.KIND.MIDIUM_BOSS,"Jump"},
        {Panel.KIND.BIG_BOSS,"Jump"},
        {Panel.KIND.BROOM,"Warp"},
        {Panel.KIND.RETURN,"Jump"},
        {Panel.KIND.PLATINM_COIN,"Spin"},
        {Panel.KIND.START,"Jump"},
        {Panel.KIND.BLANK,"Damage"},
        {Panel.KIND.PITFALL,"Damage"},
        {Panel.KIND.GOAL,"Jump"},
        {Panel.KIND.NO_DAMAGE,"Jump"},
        { Panel.KIND.ARROW_DOUBLE_RIGHT, "Rightflip" },
        { Panel.KIND.ARROW_DOUBLE_DOWN, "Backflip" },
        { Panel.KIND.ARROW_DOUBLE_LEFT , "Leftflip" },
    };

    KohaneModelSwitcher model;
    KohaneVoiceManager voice;
    KohaneSeSpeaker se;

    ChainingComboCount chainingComboCount;

    HopControl hopControl;
    WithCamera withCamera;
    [SerializeField]
    Score score;

    Rigidbody rd;
    MyLife myLife;

    public PlayingUi playingUi;

    public TimeValue timeValue;
    GameMain gameMain;
    [SerializeField]
    CoinDisplay coinDisplay;

    /// <summary>
    /// Miss counter bumped by CountUpDead; it stops at uint.MaxValue instead of wrapping.
    /// </summary>
    uint countOfDead = 0;

    /// <summary>
    /// Gates se.Jump on panel landings; OnFinishLoadStage sets it and Start clears it.
    /// </summary>
    bool isFinishedLoadStage = false;
    [SerializeField]
    KohaneEffectController effect;

    public GameObject jumpText;
    public GameObject speedText;

    public bool isNodamage;
    /// <summary>
    /// Seconds since the last NO_DAMAGE panel. NoDamageing advances it and ends the mode once it
    /// passes noDamageTimeLimit.
    /// </summary>
    public float noDamageTimer = 0;
    public float noDamageTimeLimit = 10.0f;
    /// <summary>
    /// Overwritten per level in Start from saved values. CutoutSpeed uses it as the fixed cap after
    /// arrow panels.
    /// </summary>
    public float[] arrowSpeedLimit = new float[10] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
    /// <summary>
    /// Indexed by position: 0–7 are the per-stage BGM pairs chosen in Initialize, 8 and 9 are the
    /// no-damage clips, and 10 is the announce clip. At least 11 entries are needed.
    /// </summary>
    public AudioClip[] audioClip;
    private AudioClip audioClipBgm;
    private AudioClip audioClipBgmLast30sec;
    private AudioClip audioClipBgmChangeAnnounce;
    public GameObject SceneHopping;
    private AudioSource audioSource;

    public GameObject continueVoice;
    private AudioSource voiceAudioSource;

    private float volumeBgm;

    private int stageKind;

    /// <summary>
    /// Set by ReserveFinishPoseAnimation and acted on at the next trigger contact in the GOAL STAY
    /// step.
    /// </summary>
    private bool isReservedFinishPose; //ゴールポーズを予約したか

    private enum GOAL_STEP
    {
        STAY,
        FINISH
    }

    void Awake(){
    }

    /// <summary>
    /// arrowSpeedLimit is filled before anything else. gameMain must be found before joypad is read
    /// from it, and Initialize needs SceneHopping, continueVoice and audioClip already assigned in
    /// the inspector.
    /// </summary>
    void Start(){
        for (int i=0;i<10;i++)
        {
            arrowSpeedLimit[i] = SaveManager.loadDebugGroomParameterArrowSpeedLimit(i);
        }

        gameMain = FindObjectOfType<GameMain>();

        joypad = gameMain.GetComponent<HoppingJoypad>();
        voice = GetComponent<KohaneVoiceManager>();
        se = GetComponentInChildren<KohaneSeSpeaker>();
        rd = GetComponent<Rigidbody>();

        chainingComboCount = FindObjectOfType<ChainingComboCount>();

        Initialize();
        model = gameObject.GetComponent<KohaneModelSwitcher>();
        hopControl = gameObject.GetComponentInChildren<HopControl>();
        // Looked up by object name, so a scene object called exactly "WithCamera" must exist.
        withCamera = GameObject.Find("WithCamera").GetComponent<WithCamera>();

        myLife = FindObjectOfType<MyLife>();

        countOfDead = 0;

        isFinishedLoadStage = false;
        isContinue = false;
    }

    /// <summary>
    /// Runs before the physics simulation and trigger callbacks of the same step, so the falling
    /// value computed here is what OnTriggerEnterPanel sees when a landing arrives.
    /// </summary>
    void FixedUpdate()
    {
        // Stateに応じた処理
        switch (playerState)
        {
            // Before play starts the player gets no steering or fall checks; only the camera, the
            // falling flag and the z clamp are updated.
            case PLAYER_STATE.STANDBY:
                StalkingPlayer();
                falling = IsFalling();
                AvertOutleapGaol();
                break;

            // Same as PLAYINGGAME except that the no-damage timer and the continue-audio restart
            // are not handled here.
            case PLAYER_STATE.PRE_PLAYINGGAME:
                JoystickControl();
                CutoutSpeed();
                StalkingPlayer();
                // The timeout check comes first so that the fall check below skips a fall in the
                // same step the state became TIMEOUT.
                if (timeValue.leftTime <= 0.0f)
                {
                    playerState = PLAYER_STATE.TIMEOUT;
                    gameMain.GameOver();
                }

                // A fall costs one life. GameOver is requested when none remain, and FALL makes
                // the next step call Precipitate to respawn or deactivate the player.
                if (IsPrecipitate() == true && playerState != PLAYER_STATE.TIMEOUT)
                {
                    myLife.LostLife();
                    if (myLife.IsZero())
                    {
                        gameMain.GameOver();
                    }
                    causeOfDeath = CauseOfDeath.Fall;
                    CountUpDead();
                    playerState = PLAYER_STATE.FALL;
                }
                // Updated after the fall check so that triggers fired later in this step accept
                // landings only while vertical velocity is negative.
                falling = IsFalling();
                MonitorCombo();
                AvertOutleapGaol();
                break;

            case PLAYER_STATE.PLAYINGGAME:
                JoystickControl();
                CutoutSpeed();
                StalkingPlayer();

                if (timeValue.leftTime <= 0.0f)
                {
                    playerState = PLAYER_STATE.TIMEOUT;
                    gameMain.GameOver();
                }

                if (isNodamage)
                {
                    NoDamageing();
                }

                if (IsPrecipitate() == true && playerState != PLAYER_STATE.TIMEOUT)
                {
                    myLife.LostLife();
                    if (myLife.IsZero())
                    {
                        gameMain.GameOver();
                    }
                    causeOfDeath = CauseOfDeath.Fall;
                    CountUpDead();
                    playerState = PLAYER_STATE.FALL;
                }
                falling = IsFalling();
                MonitorCombo();
                AvertOutleapGaol();
                // Continue sets isContinue. The first PLAYINGGAME step after the respawn plays the
                // continue voice and restarts the main BGM as a loop.
                if (isContinue)
                {
                    voiceAudioSource.Play();

                    audioSource.clip = audioClipBgm;
                    audioSource.Play();
                    isContinue = false;
                    audioSource.loop = true;
                }

                break;

            // After entering the Finish area, steering is zeroed and FloatUpAfterGoal keeps the
            // player from sinking below y 1.5.
            case PLAYER_STATE.IN_GOAL_AREA:
                axis_x = 0f;
                axis_z = 0f;
                falling = IsFalling();
                StalkingPlayer();
                FloatUpAfterGoal();
                MonitorCombo();
                AvertOutleapGaol();
                break;

            case PLAYER_STATE.GOAL:
                switch (goalStep)
                {
                    case GOAL_STEP.STAY:
                        // If no-damage music is still playing when the goal is reached, the main
                        // BGM is restored and the mode ends.
                        if (isNodamage)
                        {
                            audioSource.clip = audioClipBgm;
                            audioSource.Play();
                            isNodamage = false;
                        }

                        // Freezes x, z and all rotation, so the post-goal hops from
                        // OnTriggerEnterPanelAfterGoal stay purely vertical.
                        rd.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX |
                                      RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY;
                        axis_x = 0f;
                        axis_z = 0f;
                        falling = IsFalling();
                        FloatUpAfterGoal();
                        break;

                    case GOAL_STEP.FINISH:
                        // The finish pose is frozen in place and pinned at y 1.5 while the camera
                        // eases in.
                        rd.constraints = RigidbodyConstraints.FreezeAll;

                        transform.position = new Vector3(transform.position.x, 1.5f, transform.position.z);

                        // Moves the camera 5% of the remaining gap each step toward y 2.3, 1.65
                        // behind the player. For example, starting 1 unit above y 2.3, the gap is
                        // 0.95 after one step and about half after 14 steps.
                        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(Camera.main.transform.position.x, 2.3f, transform.position.z - 1.65f), 0.05f);

                        Camera.main.transform.eulerAngles = Vector3.Lerp(Camera.main.transform.eulerAngles, new Vector3(3.24f, Camera.main.transform.eulerAngles.y, Camera.main.transform.eulerAngles.z), 0.05f);
                        break;
                }

                AvertOutleapGaol();
                break;

            // The player is held frozen at y 1.5 for as long as the state stays GAME_OVER.
            case PLAYER_STATE.GAME_OVER:
                rd.constraints = RigidbodyConstraints.FreezeAll;

                transform.position = new Vector3(transform.position.x, 1.5f, transform.position.z);
                break;

            // On timeout, steering stops and x/z are frozen with |=, which keeps the existing
            // rotation freezes. Vertical motion continues, so the next landing reaches the timeout
            // branch in OnTriggerEnterPanel.
            case PLAYER_STATE.TIMEOUT:
                axis_x = 0.0f;
                axis_z = 0.0f;
                rd.constraints |= RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

                StalkingPlayer();

                if (IsPrecipitate() == true)
                {
                    myLife.LostLife();
                    if (myLife.IsZero())
                    {
                        gameMain.GameOver();
                    }
                    CountUpDead();
                    playerState = PLAYER_STATE.FALL;
                }
                falling = IsFalling();
                MonitorCombo();
                break;

            // Lasts one step: Precipitate moves to PLAYINGGAME or GAME_OVER, and the combo and
            // both levels are reset before that.
            case PLAYER_STATE.FALL:
                Precipitate();
                CutCombo();
                ResetLevels();
                break;
            // Broom flight keeps steering. On timeout the coroutine is stopped by name, which
            // works because it was started by the same string.
            case PLAYER_STATE.BROOM:
                falling = IsFalling();
                JoystickControl();
                CutoutSpeed();
                StalkingPlayer();
                MonitorCombo();
                if (timeValue.leftTime <= 0f)
                {
                    StopCoroutine("Brooming");
                    // Must run while the state is still BROOM, because FinishBrooming only acts in
                    // that state; that is why it comes before TIMEOUT is assigned.
                    FinishBrooming();
                    playerState = PLAYER_STATE.TIMEOUT;
                }

                if (IsPrecipitate())
                {
                    myLife.LostLife();
                    if (myLife.IsZero())
                    {
                        gameMain.GameOver();
                    }
                    CountUpDead();
                    playerState = PLAYER_STATE.FALL;
                }

                AvertOutleapGaol();
                break;
            // After a skull hit, the player stays pinned in x/z until the next landing, where
            // OnTriggerEnterPanel returns the state to PLAYINGGAME.
            case PLAYER_STATE.DOKURO_DAMAGE:
                axis_x = 0.0f;
                axis_z = 0.0f;
                rd.constraints |= RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                StalkingPlayer();
                falling = IsFalling();
                MonitorCombo();
                break;
            // JoystickControl is not called here, so the axes stay at the zero set on landing. The
            // RETURN panel's impulse alone carries the player, and CutoutSpeed adds no force with
            // zero axes.
            case PLAYER_STATE.RETURN:
                CutoutSpeed();
                StalkingPlayer();

                if (timeValue.leftTime <= 0.0f)
                {
                    playerState = PLAYER_STATE.TIMEOUT;
                }

                if (isNodamage)
                {
                    NoDamageing();
                }

                if (IsPrecipitate() == true)
                {
                    myLife.LostLife();

                    if (myLife.IsZero() == true)
                    {
                        gameMain.GameOver();
                    }

                    causeOfDeath = CauseOfDeath.Fall;
                    CountUpDead();
                    playerState = PLAYER_STATE.FALL;
                }

                falling = IsFalling();
                MonitorCombo();
                AvertOutleapGaol();
                break;
        }

        // Debug labels show the levels 1-based, so level index 3 reads as 4.
        jumpText.GetComponent<Text>().text = "jumpLevel  : " + (jumpLevel + 1);
        speedText.GetComponent<Text>().text = "speedLevel : " + (speedLevel + 1);
    }

    public void BgmChange()
    {
        // Trace: at 29 s left, the main BGM switches to the announce clip. Once under 27 s, the
        // last-30-second clip replaces whichever clip is playing. Above 30 s the main BGM is
        // restored. Nothing changes while no-damage music plays.
        if (timeValue.leftTime <= 30.0f && !isNodamage)
        {
            if (timeValue.leftTime < 27.0f)
            {
                if (audioSource.clip != audioClipBgmLast30sec)
                {
                    audioSource.clip = audioClipBgmLast30sec;
                    audioSource.Play();
                }
            }
            if (audioSource.clip == audioClipBgm)
            {
                audioSource.clip = audioClipBgmChangeAnnounce;
                audioSource.Play();
            }
        }
        else
        {
            if (audioSource.clip != audioClipBgm && !isNodamage)
            {
                audioSource.clip = audioClipBgm;
                audioSource.Play();
            }
        }
    }

    /**
     * @breif  パネル上にいるときに適切なジャンプ力と方向を与える
     * @param  floor ジャンプさせるオブジェクト
     * @return なし
     */
    void OnTriggerEnterPanel(Collider floor)
    {
        //ジャンプ予約してる場合は処理しない
        if (isReservedJump)
        {
            // A jump coroutine is already pending for an earlier contact, so this contact is
            // dropped to avoid a second impulse.
            return;
        }

        // Passing upward through a panel trigger is ignored; only a downward-moving player counts
        // as landing.
        if (!falling)
        {
            return;
        }

        // Each landing starts from the normal type; only the cases below that set their own type
        // change it.
        if(jump_type != JUMP_TYPE.JUMP_TYPE_NORMAL)
        {
            jump_type = JUMP_TYPE.JUMP_TYPE_NORMAL;
        }

        // Landing ends skull-damage and return flights: play resumes and x/z are unfrozen, while
        // rotation stays locked.
        if (playerState == PLAYER_STATE.DOKURO_DAMAGE || playerState == PLAYER_STATE.RETURN)
        {
            playerState = PLAYER_STATE.PLAYINGGAME;

            rd.constraints = RigidbodyConstraints.FreezeRotationX |
                                    RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY;
        }

        // Objects tagged Panel or Goal without a Panel component take the plain-jump branch
        // further down.
        Panel panel = floor.gameObject.GetComponent<Panel>();

        if (panel != null)
        {
            // With time up or no lives left, a BLANK panel still drops the player. Any other kind
            // ends the game as TimeUp and returns before the position correction and ReserveJump,
            // so no jump follows.
            if (playerState == PLAYER_STATE.TIMEOUT || myLife.nokori_life <= 0)
            {
                switch (panel.GetKind())
                {
                    case Panel.KIND.BLANK:
                        ClearMoveAxis();
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCEDLY_FALL;
                        jumpVector = new Vector3(0, -800, 0);
                        break;
                    default:
                        ClearMoveAxis();
                        jumpVector = Vector3.zero;
                        jump_type = JUMP_TYPE.JUMP_TYPE_NORMAL;
                        causeOfDeath = CauseOfDeath.TimeUp;
                        gameMain.GameOver();
                        return;
                }
            }
            else
            {
                // Default impulse by jumpLevel, e.g. 210 up at level 3. Kinds that do not assign
                // jumpVector below keep it, including NORMAL, JUMP_DOWN, ARROW_RANDOM, Ice, the
                // no-damage DOKURO, GOAL and NO_DAMAGE.
                jumpVector = Vector3.up * JUMP_POWER[jumpLevel];

                switch (panel.GetKind())
                {
                    case Panel.KIND.NORMAL:
                        previousPanelPosition = panel.gameObject.transform.position;
                        voice.Jump();
                        break;
                    case Panel.KIND.JUMP_UP:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        // Raises the level only below the cap, so at level 6 with cap 6 it stays
                        // 6.
                        if (jumpLevel < jumpLevelMax)
                        {
                            jumpLevel++;
                        }
                        // Positive special panels use the fixed SP_PANEL_JUMP impulse and extend
                        // the combo.
                        jump_type = JUMP_TYPE.JUMP_TYPE_SPECIAL_PANEL;
                        IncrementCombo();
                        jumpVector = SP_PANEL_JUMP;
                        voice.PowerUp();
                        effect.PlayEffect(KohaneEffectController.EffectType.JumpUp);
                        break;
                    // Negative panels cut the combo; the level never goes below 0.
                    case Panel.KIND.JUMP_DOWN:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        if (jumpLevel > 0)
                        {
                            jumpLevel--;
                        }
                        CutCombo();
                        voice.PanelNegative();
                        effect.PlayEffect(KohaneEffectController.EffectType.JumpDown);
                        break;
                    case Panel.KIND.SPEED_UP:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        if (speedLevel < speedLevelMax)
                        {
                            speedLevel++;
                        }
                        jump_type = JUMP_TYPE.JUMP_TYPE_SPECIAL_PANEL;
                        IncrementCombo();
                        jumpVector = SP_PANEL_JUMP;
                        voice.PowerUp();
                        effect.PlayEffect(KohaneEffectController.EffectType.SpeedUp);
                        break;
                    case Panel.KIND.SPEED_DOWN:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        if (speedLevel > 0)
                        {
                            speedLevel--;
                        }
                        CutCombo();
                        jumpVector = SP_PANEL_JUMP;
                        voice.PanelNegative();
                        effect.PlayEffect(KohaneEffectController.EffectType.SpeedDown);
                        break;
                    // Velocity is zeroed and the FORCED type switches CutoutSpeed to the
                    // arrowSpeedLimit cap, but the impulse stays the plain vertical jump.
                    case Panel.KIND.ARROW_RANDOM:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        rd.velocity = new Vector3(0, 0, 0);
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCED;
                        IncrementCombo();
                        voice.ArrowRandom();
                        break;
                    // Velocity is zeroed so the impulse alone sets the direction. At jumpLevel 3
                    // the push is (-200, 250, 0).
                    case Panel.KIND.ARROW_LEFT:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        rd.velocity = new Vector3(0, 0, 0);
                        jumpVector = LEFT_MOVE[jumpLevel];
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCED;
                        IncrementCombo();
                        voice.Arrow();
                        break;
                    case Panel.KIND.ARROW_UP:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        rd.velocity = new Vector3(0, 0, 0);
                        jumpVector = UP_MOVE[jumpLevel];
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCED;
                        IncrementCombo();
                        voice.Arrow();
                        break;
                    case Panel.KIND.ARROW_DOWN:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        rd.velocity = new Vector3(0, 0, 0);
                        jumpVector = DOWN_MOVE[jumpLevel];
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCED;
                        IncrementCombo();
                        voice.Jump();
                        break;
                    case Panel.KIND.ARROW_RIGHT:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        rd.velocity = new Vector3(0, 0, 0);
                        jumpVector = RIGHT_MOVE[jumpLevel];
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCED;
                        IncrementCombo();
                        voice.Arrow();
                        break;
                    // Double arrows use the 500 horizontal push tables; for example, level 3 gives
                    // (0, 250, 500).
                    case Panel.KIND.ARROW_DOUBLE_UP:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        rd.velocity = new Vector3(0, 0, 0);
                        jumpVector = DOUBLE_UP_MOVE[jumpLevel];
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCED;
                        IncrementCombo();
                        voice.Dash();
                        effect.PlayEffect(KohaneEffectController.EffectType.DoubleArrow);
                        break;
                    case Panel.KIND.TIME_UP:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        jump_type = JUMP_TYPE.JUMP_TYPE_SPECIAL_PANEL;
                        IncrementCombo();
                        jumpVector = SP_PANEL_JUMP;
                        voice.PowerUp();
                        effect.PlayEffect(KohaneEffectController.EffectType.TimeUp);
                        break;
                    case Panel.KIND.TIME_DOWN:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        jumpVector = SP_PANEL_JUMP;
                        voice.PanelNegative();
                        CutCombo();
                        effect.PlayEffect(KohaneEffectController.EffectType.TimeDown);
                        break;
                    case Panel.KIND.LIFE:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        jump_type = JUMP_TYPE.JUMP_TYPE_SPECIAL_PANEL;
                        myLife.PlusLife();
                        IncrementCombo();
                        jumpVector = SP_PANEL_JUMP;
                        voice.PanelLifeUp();
                        break;
                    // In no-damage mode a skull acts like a normal jump and extends the combo.
                    // Otherwise the player loses a life, enters DOKURO_DAMAGE, and has combo and
                    // levels reset; a life count reaching zero is handled at the next landing by
                    // the branch above.
                    case Panel.KIND.DOKURO:
                        if (isNodamage)
                        {
                            previousPanelPosition = panel.gameObject.transform.position;
                            voice.Jump();
                            IncrementCombo();
                        }
                        else
                        {
                            Vector3 panelPosition = panel.gameObject.transform.position;
                            // Stores the panel at y 1.5 as the previous panel, matching the y that
                            // the RETURN calculation uses for the player.
                            Vector3 panelPositionJusted = new Vector3(panelPosition.x, 1.5f, panel.gameObject.transform.position.z);
                            previousPanelPosition = panelPositionJusted;
                            ClearMoveAxis();
                            playerState = PLAYER_STATE.DOKURO_DAMAGE;
                            myLife.LostLife();
                            causeOfDeath = CauseOfDeath.SkullPanel;
                            CountUpDead();
                            CutCombo();
                            ResetLevels();
                            voice.PanelSkull();
                        }
                        break;
                    case Panel.KIND.Ice:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        IncrementCombo();
                        voice.PanelIce();
                        break;
                    case Panel.KIND.PLATINM_COIN:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        jump_type = JUMP_TYPE.JUMP_TYPE_SPECIAL_PANEL;
                        IncrementCombo();
                        jumpVector = SP_PANEL_JUMP;
                        voice.Jump();
                        break;
                    // Enters broom flight. The coroutine is started by name so that
                    // StopCoroutine("Brooming") elsewhere can stop it.
                    case Panel.KIND.BROOM:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        playerState = PLAYER_STATE.BROOM;
                        jump_type = JUMP_TYPE.JUMP_TYPE_BROOM_PANEL;
                        IncrementCombo();
                        jumpVector = BROOM_PANEL_JUMP;
                        StartCoroutine("Brooming");
                        voice.Jump();
                        break;
                    case Panel.KIND.COIN:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        jump_type = JUMP_TYPE.JUMP_TYPE_SPECIAL_PANEL;
                        IncrementCombo();
                        jumpVector = SP_PANEL_JUMP;
                        voice.Jump();
                        break;
                    // Sends the player back toward previousPanelPosition with a computed impulse
                    // instead of a table value.
                    case Panel.KIND.RETURN:
                        {
                            ClearMoveAxis();
                            rd.velocity = Vector3.zero;
                            playerState = PLAYER_STATE.RETURN;
                            jump_type = JUMP_TYPE.JUMP_TYPE_NORMAL;
                            IncrementCombo();

                            //プレイヤからパネルまでの位置ベクトル
                            float g = Mathf.Abs(Physics.gravity.y);
                            float THETA = 60f;
                            float launchSpeed = 0f;
                            float apexHeight = 0f;
                            Vector3 myPosition = transform.position;
                            // Both points are compared at y 1.5, so distance is horizontal apart
                            // from any difference in panel height.
                            myPosition.y = 1.5f;
                            float distance = Vector3.Distance(myPosition, previousPanelPosition);
                            apexHeight = 1f;
                            // For an arc that peaks at height h over range d, tan θ = 4h/d, so
                            // with h = 1 and d = 4 the angle is atan(1), or 45° in radians.
                            THETA = Mathf.Atan(4 * apexHeight / distance);

                            // With g = 9.81 and apexHeight 1, sqrt(2·g) is about 4.43; at
                            // distance 4 sin(THETA) is about 0.707, so launchSpeed is about 6.26.
                            launchSpeed = Mathf.Sqrt(2 * g * apexHeight) / Mathf.Sin(THETA);

                            Vector3 w = Vector3.zero;

                            w.x = previousPanelPosition.x - myPosition.x;
                            w.z = previousPanelPosition.z - myPosition.z;
                            w.y = 0;
                            // Only the horizontal direction is kept; length comes from mass, launchSpeed and
                            // the factor n.
                            w = w.normalized;

                            // Short hops of 2 units or less get a smaller horizontal scale (0.5
                            // instead of 0.8).
                            float n = 0.8f;
                            if (distance <= 2)
                            {
                                n = 0.5f;
                            }

                            // With mass 1 and launchSpeed about 6.26, each horizontal component is
                            // about 5.01 times the unit direction, and the vertical part is about
                            // 9.81.
                            w.x *= rd.mass * launchSpeed * n;
                            w.z *= rd.mass * launchSpeed * n;
                            w.y = rd.mass * g * apexHeight;

                            jumpVector = w;

                            // After aiming, this RETURN panel becomes the new previous panel.
                            previousPanelPosition = panel.gameObject.transform.position;
                            voice.Jump();
                            break;
                        }
                    // Keeps the default vertical jump; the goal transition itself happens in
                    // OnTriggerEnter after this handler returns.
                    case Panel.KIND.GOAL:
                        previousPanelPosition = panel.gameObject.transform.position;
                        jump_type = JUMP_TYPE.JUMP_TYPE_NORMAL;
                        break;
                    // Pitfall and blank panels use FORCEDLY_FALL, so ReserveJump takes the
                    // ForcedlyFall path with this downward push of 800.
                    case Panel.KIND.PITFALL:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCEDLY_FALL;
                        jumpVector = new Vector3(0, -800, 0);
                        voice.ForcedlyFall();
                        break;
                    case Panel.KIND.BLANK:
                        ClearMoveAxis();
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCEDLY_FALL;
                        jumpVector = new Vector3(0, -800, 0);
                        voice.ForcedlyFall();
                        break;
                    case Panel.KIND.ARROW_DOUBLE_DOWN:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        rd.velocity = new Vector3(0, 0, 0);
                        jumpVector = DOUBLE_DOWN_MOVE[jumpLevel];
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCED;
                        IncrementCombo();
                        voice.Dash();
                        effect.PlayEffect(KohaneEffectController.EffectType.DoubleArrow);
                        break;
                    case Panel.KIND.ARROW_DOUBLE_LEFT:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        rd.velocity = new Vector3(0, 0, 0);
                        jumpVector = DOUBLE_LEFT_MOVE[jumpLevel];
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCED;
                        IncrementCombo();
                        voice.Dash();
                        effect.PlayEffect(KohaneEffectController.EffectType.DoubleArrow);
                        break;
                    case Panel.KIND.ARROW_DOUBLE_RIGHT:
                        previousPanelPosition = panel.gameObject.transform.position;
                        ClearMoveAxis();
                        rd.velocity = new Vector3(0, 0, 0);
                        jumpVector = DOUBLE_RIGHT_MOVE[jumpLevel];
                        jump_type = JUMP_TYPE.JUMP_TYPE_FORCED;
                        IncrementCombo();
                        voice.Dash();
                        effect.PlayEffect(KohaneEffectController.EffectType.DoubleArrow);
                        break;
                    // Restores full BGM volume, since NoDamageing may have lowered it, and plays
                    // clip 9 under 30 s left or clip 8 otherwise. Resetting the timer means a
                    // second NO_DAMAGE panel restarts the full duration.
                    case Panel.KIND.NO_DAMAGE:
                        audioSource.volume = volumeBgm;

                        effect.PlayEffect(KohaneEffectController.EffectType.NoDamage);

                        if (timeValue.leftTime < 30.0f)
                        {
                            audioSource.clip = audioClip[9];
                        }
                        else
                        {
                            audioSource.clip = audioClip[8];
                        }
                        audioSource.Play();
                        noDamageTimer = 0;
                        isNodamage = true;
                        previousPanelPosition = panel.gameObject.transform.position;
                        IncrementCombo();
                        voice.Jump();
                        break;
                   
                    default:
                        // Unlisted kinds record the collider's object position and keep the
                        // default vertical jump.
                        previousPanelPosition = floor.gameObject.transform.position;
                        voice.Jump();
                        break;

                }

                // Landing sounds for panels start only after OnFinishLoadStage has been called.
                if (isFinishedLoadStage)
                {
                    se.Jump(panel.GetKind());
                }

                panel.OnRidden(gameObject);
            }
        }
        else
        {
            // panel==NULLの場合の処理
            jumpVector = Vector3.up * JUMP_POWER[jumpLevel];
            // Without a Panel component, the landing sound is always played as NORMAL, without the
            // stage-load gate.
            se.Jump(Panel.KIND.NORMAL);
            voice.Jump();
        }

        // 移動時の位置補正
        {
            GameObject floorObj = floor.gameObject;
            Vector3 player_position = this.transform.position;
            // Snaps only if the player is at or above the panel's bottom face (centre y minus half
            // its world y scale). For example, a panel at y 1 with scale 0.5 has its bottom at
            // 0.75; a player at 0.9 qualifies and moves halfway, to 0.95.
            if (floorObj.transform.position.y - floorObj.transform.lossyScale.y / 2 <= player_position.y)
            {
                player_position.y = floorObj.transform.position.y;
                transform.localPosition = Vector3.Lerp(transform.position, player_position, 0.5f);
                // Blocks further landings until the next FixedUpdate recomputes falling from
                // velocity.
                falling = false;
                //アニメーション再生
                Panel panelComponent = floor.gameObject.GetComponent<Panel>();
                if (panelComponent == null)
                {
                    model.animator.SetTrigger("Jump");
                    hopControl.Action("Jump");
                }
                else
                {
                    string nextAnimation = null;
                    if (isNodamage)
                    {
                        // Both tables hold the same keys, so switching tables only changes which
                        // trigger name is played.
                        nextAnimation = dictionaryOfJumpAnimatiornMinusPanel[panelComponent.GetKind()];
                    }
                    else
                    {
                        nextAnimation = dictionaryOfJumpAnimatiorn[panelComponent.GetKind()];
                    }

                    
                    // The same trigger name goes to the animator and to hopControl.
                    model.animator.SetTrigger(nextAnimation);
                    hopControl.Action(nextAnimation);
                }
            }
            // Runs even when the height check above failed, so every accepted landing reserves a
            // jump or a forced fall.
            ReserveJump();
        }
    }
    
    /**
     * @breif  ゴールスポーンにいるときに適切なジャンプ力と方向を与える
     * @param  floor 着地したオブジェクト
     * @return なし
     */
    void OnTriggerEnterPanelAfterGoal(Collider floor)
    {
        // Handles every trigger contact while in GOAL. In STAY each contact cuts the combo; with a
        // finish pose reserved it plays the pose and moves to FINISH, otherwise it makes a small
        // vertical hop. FINISH ignores contacts.
        switch (goalStep)
        {
            case GOAL_STEP.STAY:
                CutCombo();
                if (isReservedFinishPose)
                {
                    model.animator.SetTrigger("Goal");
                    hopControl.Action("Goal");
                    // Moving to FINISH makes FixedUpdate freeze the player and start the camera
                    // ease-in.
                    goalStep = GOAL_STEP.FINISH;
                    playingUi.Hide();
                    voice.FinishPose();
                }
                else
                {
                    // Same guards as a normal landing: no pending jump, and the player must be
                    // moving downward.
                    if (isReservedJump)
                    {
                        return;
                    }

                    if (!falling)
                    {
                        return;
                    }

                    jump_type = JUMP_TYPE.JUMP_TYPE_NORMAL;
                    // Uses a fixed level-1 jump (200 up) whatever jumpLevel is.
                    jumpVector = Vector3.up * JUMP_POWER[1];
                    ClearMoveAxis();

                    GameObject floorObj = floor.gameObject;
                    Vector3 player_position = this.transform.position;
                    // Snaps toward the floor's localPosition y, unlike the world-position snap
                    // used in the normal landing.
                    player_position.y = floorObj.transform.localPosition.y;
                    transform.localPosition = Vector3.Lerp(transform.position, player_position, 0.5f);
                    model.animator.SetTrigger("Jump");
                    hopControl.Action("Jump");
                    ReserveJump();
                }
                break;

            case GOAL_STEP.FINISH:
                break;
        }
    }

    /**
     * @breif  トリガーに接触した時に使用するコールバック
     * @param  c 接触したコライダー
     * @return なし
     */
    void OnTriggerEnter(Collider c)
    {
        // Once at the goal, every trigger goes to the post-goal handler and the tag checks below
        // are skipped.
        if (playerState == PLAYER_STATE.GOAL)
        {
            OnTriggerEnterPanelAfterGoal(c);
            return;
        }

        // Panel/Goalタグが付けられたオブジェクトへの衝突時の処理
        if (c.gameObject.CompareTag("Panel") || c.gameObject.CompareTag("Goal"))
        {
            // Goal-tagged objects first get normal landing handling (a jump is reserved) and then
            // the goal transition below.
            OnTriggerEnterPanel(c);
        }

        if (c.gameObject.CompareTag("Goal"))
        {
            GameObject floorObj = c.gameObject;
            Vector3 player_position = this.transform.position;
            // Same halfway height snap as in OnTriggerEnterPanel, repeated here for the goal
            // object.
            if (floorObj.transform.position.y - floorObj.transform.lossyScale.y / 2 <= player_position.y)
            {
                player_position.y = floorObj.transform.position.y;
                transform.localPosition = Vector3.Lerp(transform.position, player_position, 0.5f);
                falling = false;
            }

            gameMain.OnEnterGoalArea();
            gameMain.Goal();
            withCamera.cameraState = CAMERASTATE.ROTATE;

            // From here on, OnTriggerEnter routes every contact to OnTriggerEnterPanelAfterGoal.
            playerState = PLAYER_STATE.GOAL;
        }
        else if (c.gameObject.CompareTag("Finish"))
        {
            // Entering the Finish trigger stops horizontal motion, ends any broom flight, and
            // switches to IN_GOAL_AREA.
            rd.velocity = Vector3.zero;
            rd.constraints |= RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            StopCoroutine("Brooming");
            FinishBrooming();

            playerState = PLAYER_STATE.IN_GOAL_AREA;
            gameMain.OnEnterGoalArea();
        }
    }

    void OnTriggerExit(Collider c)
    {
        // Leaving a Finish trigger outside the goal states places the player at its x/z centre,
        // keeps the current y, and starts the goal-area sequence.
        switch (playerState)
        {
            case PLAYER_STATE.GOAL:
            case PLAYER_STATE.IN_GOAL_AREA:
                break;
            default:
                if (c.gameObject.CompareTag("Finish"))
                {
                    Vector3 finish_position = c.gameObject.transform.position;
                    finish_position.y = transform.position.y;
                    transform.position = finish_position;
                    rd.velocity = Vector3.zero;
                    rd.constraints |= RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                    StopCoroutine("Brooming");
                    FinishBrooming();
                    playerState = PLAYER_STATE.IN_GOAL_AREA;
                }
                break;
        }
    }

    /// <summary>
    /// Resets play state, reads BGM and level settings from SaveManager, and starts the stage BGM.
    /// Start calls it once, before the model and camera references are found.
    /// </summary>
    void Initialize()
    {
        playerState = PLAYER_STATE.STANDBY;
        fall_flag = true;
        isNodamage = false;
        noDamageTimer = 0;
        noDamageTimeLimit = 10;
        recoveryPanelPosition = Vector3.zero;
        previousPanelPosition = Vector3.zero;

        audioSource = SceneHopping.GetComponent<AudioSource>();

        voiceAudioSource = continueVoice.GetComponent<AudioSource>();

        volumeBgm = SaveManager.loadSoundVolumeBgm();

        // ステージ数取得
        stageKind = SaveManager.loadStageKind();

        // ステージ数 = 0のとき
        if (stageKind == 0)
        {
            audioClipBgm = audioClip[0];
            audioClipBgmLast30sec = audioClip[1];
        }

        // ステージ数 = 1のとき
       else if (stageKind == 1)
        {
            audioClipBgm = audioClip[2];
            audioClipBgmLast30sec = audioClip[3];
        }

        // ステージ数 = 2のとき
       else if (stageKind == 2)
        {
            // ボスステージのとき
            if (SaveManager.loadSelectedStageNumber() == 30)
            {
                audioClipBgm = audioClip[6];
                audioClipBgmLast30sec = audioClip[7];
            }
            else
            {
                audioClipBgm = audioClip[4];
                audioClipBgmLast30sec = audioClip[5];
            }
        }
        audioSource.clip = audioClipBgm;
        audioSource.Play();

        // Starting levels are 6 or 3 plus the saved costume bonus, with a cap of 9 or 6. For
        // example, with no drink and a jump bonus of 2, jumpLevel starts at 5 with a cap of 6.
        if (SaveManager.loadGetSelectUpTDrink())
        {
            jumpLevelMax = 9;
            speedLevelMax = 9;
            jumpLevel = 6 + SaveManager.loadCostumePowreJump();
            speedLevel = 6 + SaveManager.loadCostumePowreSpeed();
        }
        else {
            jumpLevelMax = 6;
            speedLevelMax = 6;
            jumpLevel = 3 + SaveManager.loadCostumePowreJump();
            speedLevel = 3 + SaveManager.loadCostumePowreSpeed();
        }
        SaveManager.deletGetSelectUpTDrink();
        currentCombo = 0;
        timeOfComboChaninable = 0f;
        longestCombo = 0;
        isReservedJump = false;

        // The announce clip is shared by all stages and is used by BgmChange.
        audioClipBgmChangeAnnounce = audioClip[10];
        
    }

    void StalkingPlayer()
    {
        withCamera.Stalk(gameObject.transform);
    }

    void JoystickControl()
    {
        // Each step moves the smoothed axes part of the way toward the pad value, using the
        // touched or released factor; see the sensitivity fields.
        Vector3 dest = new Vector3(joypad.value.x, 0, joypad.value.y);
        Vector3 current = new Vector3(axis_x, 0, axis_z);
        Vector3 result = Vector3.Lerp(current, dest, joypad.touched ? joypadSensitivityPositive : joypadSensitivityNegative);
        axis_x = result.x;
        axis_z = result.z;
    }

    /**
     * @breif  加速値の調整
     * @param  なし
     * @return なし
     */
    void CutoutSpeed()
    {
        // x,z軸の速度上限
        float maxx = NORMAL_MOVE_SPEED_LIMIT[speedLevel] * Mathf.Abs(axis_x);
        // Caps scale with stick deflection. At speedLevel 3 with axis_x 0.5, the x cap is 6 × 0.5
        // = 3, and the force added is 100 × 0.5 × 4.0 = 200 along x.
        float maxz = NORMAL_MOVE_SPEED_LIMIT[speedLevel] * Mathf.Abs(axis_z);

        // rd.velocity は速度ベクトル
        Vector3 velocity = rd.velocity;


        switch (jump_type)
        {
            case JUMP_TYPE.JUMP_TYPE_NORMAL:
                break;
            case JUMP_TYPE.JUMP_TYPE_FORCED:
                // After an arrow panel the cap no longer depends on deflection; it is the
                // per-level arrowSpeedLimit entry.
                maxx = arrowSpeedLimit[speedLevel];
                maxz = arrowSpeedLimit[speedLevel];
                break;
            case JUMP_TYPE.JUMP_TYPE_SPECIAL_PANEL:
                break;
            case JUMP_TYPE.JUMP_TYPE_BROOM_PANEL:
                break;
            case JUMP_TYPE.JUMP_TYPE_FORCEDLY_FALL:
                // With a zero cap, force is added only when pushing against the current motion,
                // e.g. pushing right while moving left.
                maxx = 0;
                maxz = 0;
                break;
        }

        // Force is added in a direction only while the speed in that direction is under its cap;
        // nothing brakes a player already above the cap.
        if (velocity.x < maxx && axis_x > 0)
        {
            rd.AddForce(Vector3.right * 100 * axis_x * ACCELERATING_POWER[speedLevel], ForceMode.Force);
        }

        if (velocity.x > -maxx && axis_x < 0)
        {
            rd.AddForce(Vector3.right * 100 * axis_x * ACCELERATING_POWER[speedLevel], ForceMode.Force);
        }

        if (velocity.z < maxz && axis_z > 0)
        {
            rd.AddForce(Vector3.forward * 100 * axis_z * ACCELERATING_POWER[speedLevel], ForceMode.Force);
        }

        if (velocity.z > -maxz && axis_z < 0)
        {
            rd.AddForce(Vector3.forward * 100 * axis_z * ACCELERATING_POWER[speedLevel], ForceMode.Force);
        }
    }

    void ClearMoveAxis()
    {
        // Zeroing restarts smoothing from rest, so the stick has to ramp up again after a special
        // landing.
        axis_x = 0;
        axis_z = 0;
    }

    IEnumerator Jump()
    {
        // A 0.001 s wait resumes on a later frame, giving ReserveJump's Y freeze time to settle
        // the landing.
        yield return new WaitForSeconds(0.001f);

        //回転のみ固定
        rd.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
                         RigidbodyConstraints.FreezeRotationZ;
        yield return null;

        //ジャンプ
        rd.AddForce(jumpVector, ForceMode.Impulse);

        // Panel contacts in the 0.25 s after the impulse are still ignored, which keeps the player
        // from re-landing on the panel just left.
        yield return new WaitForSeconds(0.25f);

        isReservedJump = false;

        yield return null;
    }

    void ReserveJump()
    {
        // A forced fall disables collisions and freezes the body while the damage animation plays;
        // isReservedJump is not set on this path.
        if (jump_type == JUMP_TYPE.JUMP_TYPE_FORCEDLY_FALL)
        {
            rd.constraints = RigidbodyConstraints.FreezeAll;
            rd.detectCollisions = false;
            StartCoroutine(ForcedlyFall());
        }
        else
        {
            // Freezing Y holds the player at the landing height until the Jump coroutine releases
            // it.
            isReservedJump = true;
            
            rd.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX |
                                      RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

            StartCoroutine(Jump());
        }
    }

    /// <summary>
    /// After a 0.5 s pause, only vertical motion is allowed for the 800-unit downward push. After
    /// 0.3 s more, x/z movement and collisions are restored.
    /// </summary>
    IEnumerator ForcedlyFall()
    {
        model.animator.SetTrigger("Damage");
        hopControl.Action("Damage");

        yield return new WaitForSeconds(0.5f);
        rd.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX |
                                      RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        rd.AddForce(jumpVector, ForceMode.Impulse);
        yield return new WaitForSeconds(0.3f);
        rd.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
                                      RigidbodyConstraints.FreezeRotationZ;
        rd.detectCollisions = true;
        yield break;

    }

    void Precipitate()
    {
        // With no lives left the object is deactivated, which stops FixedUpdate until Continue
        // reactivates it. Otherwise the player is respawned 3 units above recoveryPanelPosition
        // with velocity cleared.
        if (myLife.nokori_life <= 0)
        {
            gameObject.SetActive(false);
            playerState = PLAYER_STATE.GAME_OVER;
        }
        else
        {
            rd.velocity = Vector3.zero;
            rd.useGravity = true;
            fall_flag = true;
            playerState = PLAYER_STATE.PLAYINGGAME;
            transform.position = new Vector3(recoveryPanelPosition.x, recoveryPanelPosition.y + 3.0f, recoveryPanelPosition.z);
        }
    }

    public void GameOver()
    {
        // Freezes the body and plays the Die trigger; the GAME_OVER state then keeps the player
        // pinned at y 1.5 each step.
        CutCombo();
        playerState = PLAYER_STATE.GAME_OVER;

        //停止
        rd.constraints = RigidbodyConstraints.FreezeAll;

        model.animator.SetTrigger("Die");
        hopControl.Action("Die");
    }

    public PLAYER_STATE getState()
    {
        return (playerState);
    }

    void ResetLevels()
    {
        // Always resets to 3, not to the drink or costume starting values set in Initialize.
        jumpLevel = 3;
        speedLevel = 3;
    }

    bool IsFalling()
    {
        bool flag = false;

        // Only strictly negative vertical velocity counts as falling, so a body at rest or frozen
        // in Y is not falling.
        if (rd.velocity.y < 0)
        {
            flag = true;
        }

        return (flag);
    }

    IEnumerator Brooming()
    {
        // Waits until the broom jump rises to y 2 and then until it starts descending, polling
        // about once per frame.
        while (transform.position.y < 2)
        {
            yield return new WaitForSeconds(0.001f);
        }

        while (!falling)
        {
            yield return new WaitForSeconds(0.001f);
        }

        //移動禁止
        rd.constraints |= RigidbodyConstraints.FreezePositionY;
        model.animator.SetTrigger("WarpLoop");
        hopControl.Action("WarpLoop");

        effect.PlayEffect(KohaneEffectController.EffectType.Broom);

        yield return new WaitForSeconds(3.0f);

        FinishBrooming();

        yield return null;
    }

    void FinishBrooming()
    {
        // The state guard makes repeat calls harmless, since this is reached from the coroutine,
        // timeout and both Finish triggers.
        if (playerState == PLAYER_STATE.BROOM)
        {
            playerState = PLAYER_STATE.PLAYINGGAME;

            //移動禁止解除
            rd.constraints &= ~RigidbodyConstraints.FreezePositionY;
            model.animator.SetTrigger("WarpEnd");
            hopControl.Action("WarpEnd");
        }
    }

    public void NoDamageing()
    {
        // Called from FixedUpdate, so Time.deltaTime is the fixed step and the timer only advances
        // in the PLAYINGGAME and RETURN states.
        noDamageTimer += Time.deltaTime;

        // With a 10 s limit, the music drops to volumeBgm / 2.5 from 8 s on (1.0 becomes 0.4), as
        // a warning before the mode ends.
        if (noDamageTimer > noDamageTimeLimit - 2.0f)
        {
                audioSource.volume = volumeBgm / 2.5f;
        }

        if (noDamageTimer > noDamageTimeLimit)
        {          
            audioSource.volume = volumeBgm;

            // Picks the clip that matches the remaining time when the mode ends.
            if (timeValue.leftTime < 30.0f)
            {
                audioSource.clip = audioClipBgmLast30sec;
            }
            else
            {
                audioSource.clip = audioClipBgm;
            }
            audioSource.Play();

            isNodamage = false;
            noDamageTimer = 0;
        }
    }

    public void PreStartPlayGame()
    {
        // Steering and fall checks start in this state, but the no-damage timer does not.
        playerState = PLAYER_STATE.PRE_PLAYINGGAME;
    }

    public void StartPlayGame()
    {
        playerState = PLAYER_STATE.PLAYINGGAME;
    }

    public void GiveCoin(int coin)
    {
        // A coin both adds to the score and updates the coin display.
        score.AddScorePointByCoin(coin);
        coinDisplay.AddCoin(coin);
    }

    /// <summary>
    /// 歓声とともにゴールポーズする
    /// </summary>
    public void ReserveFinishPoseAnimation()
    {
        // Only sets a flag; the pose plays at the next trigger contact during GOAL STAY.
        isReservedFinishPose = true;
    }

    public void AddTime(float time)
    {
        timeValue.AddTime(time);
    }

    void IncrementCombo()
    {
        // The longest combo is tracked as a running maximum, and score and the combo display
        // receive the new count.
        currentCombo++;
        timeOfComboChaninable = TIME_OF_COMBO_CHAINABLE;
        if (currentCombo > longestCombo)
        {
            longestCombo = currentCombo;
        }
        score.AdjustScore(currentCombo);
        chainingComboCount.CountUp(currentCombo);
    }

    void CutCombo()
    {
        // Zeroing the window as well stops MonitorCombo from cutting the combo a second time.
        currentCombo = 0;
        timeOfComboChaninable = 0f;
        chainingComboCount.Hide();
    }

    void MonitorCombo()
    {
        // A window of 0 means no combo is active. Otherwise it counts down by the fixed step and
        // cuts the combo once it reaches 0, e.g. 5 s after the last positive panel.
        if (timeOfComboChaninable > 0f)
        {
            timeOfComboChaninable -= Time.deltaTime;
            if (timeOfComboChaninable <= 0f)
            {
                CutCombo();
            }
        }
    }

    bool IsPrecipitate()
    {
        // A fall needs both y below -30 and fall_flag set.
        return transform.position.y < fall_judge_position.y && fall_flag;
    }

    void FloatUpAfterGoal()
    {
        // Lifts the player to 1.51 whenever it dips below 1.5, just above the threshold so the
        // check does not fire again at once.
        if (transform.position.y < 1.5f)
        {
            Vector3 tempPlayerPos;
            tempPlayerPos = transform.position;
            tempPlayerPos.y = 1.51f;
            transform.position = tempPlayerPos;
        }
    }

    /// <summary>
    /// Set by Continue and consumed in the next PLAYINGGAME step to restart the voice and BGM.
    /// </summary>
    bool isContinue;
    public void Continue()
    {
        // Continuing is possible only from GAME_OVER. Setting FALL makes the next FixedUpdate call
        // Precipitate, which respawns the player and enters PLAYINGGAME if lives were restored.
        if (playerState != PLAYER_STATE.GAME_OVER)
        {
            return;
        }

        isContinue = true;
        myLife.Continue();

        playerState = PLAYER_STATE.FALL;

        // The child named "Model" is destroyed before model.Recreate is called, and the object is
        // reactivated so that FixedUpdate runs again.
        Destroy(transform.FindChild("Model").gameObject);
        model.Recreate();
        gameObject.SetActive(true);


        rd.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

        model.animator.SetTrigger("Jump");

        hopControl.Action("Jump");
    }

    /// <summary>
    /// プレイヤーが落下やドクロパネルでミスした回数をインクリメントする
    /// </summary>
    void CountUpDead()
    {
        // The counter stops at uint.MaxValue instead of wrapping around to 0.
        if (countOfDead < uint.MaxValue)
        {
            countOfDead++;
        }
    }

    /// <summary>
    /// 落下やドクロパネルでミスした回数
    /// </summary>
    public uint CountOfDead()
    {
        // Counts falls, and skull hits outside no-damage mode.
        return countOfDead;
    }

    public void OnFinishLoadStage()
    {
        // From here on, panel landings also call se.Jump with the panel kind.
        isFinishedLoadStage = true;
    }

    void AvertOutleapGaol()
    {
        // Any positive z is clamped back to 0, so the player cannot move past z = 0.
        if (transform.position.z > 0)
        {
            Vector3 position = transform.position;
            position.z = 0;
            transform.position = position;
        }

    }

    /// <summary>
    /// ジャンプ段数+1
    /// </summary>
    public void OnClickJumpPlusButton()
    {
        // Debug and UI increment, capped by the same jumpLevelMax as the JUMP_UP panel.
        if (jumpLevel < jumpLevelMax)
        {
            jumpLevel++;
        }
    }

    /// <summary>
    /// ジャンプ段数-1
    /// </summary>
    public void OnClickJumpMinusButton()
    {
        // Never lowers the level below 0, the first index of the level tables.
        if (jumpLevel > 0)
        {
            jumpLevel--;
        }
    }

    /// <summary>
    /// 速度段数+1
    /// </summary>
    public void OnClickSpeedPlusButton()
    {
        // Capped by speedLevelMax, the same cap as the SPEED_UP panel.
        if (speedLevel < speedLevelMax)
        {
            speedLevel++;
        }
    }

    /// <summary>
    /// 速度段数-1
    /// </summary>
    public void OnClickSpeedMinusButton()
    {
        // Floors at 0, keeping the index valid for the speed tables.
        if (speedLevel > 0)
        {
            speedLevel--;
        }
    }
}
