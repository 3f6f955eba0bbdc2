/*
 * Runs one stage of a hopping game as a state machine (standby, pre-play, playing, game over,
 * goal). Other components drive it through public calls, and each frame it decides what the
 * joystick and the moving floors do. On stage 30 it also moves five groups of beam obstacles in
 * fixed steps. It picks the group from the player's z position and sends each beam back to its
 * recorded start once it passes a limit. At the goal it totals a score from time, life, combo and
 * coins and picks a rank from thresholds that SetRankNeedScores and SetRankAllowDeath must supply
 * beforehand. It then merges the result into the saved best record and sends goal or game-over
 * data to Unity Analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class GameMain : MonoBehaviour {
  public GoalDialog goalDialog;
  public GameOverDialog gameover_board;

  /// <summary>
  /// Current phase. It holds the enum's default value until Initialize sets PLAYINGSTANDBY, and
  /// afterwards changes only through the methods of this class.
  /// </summary>
  private GAME_STATE gameState;

  /// <summary>
  /// Replaced in Start by the saved selection. The value 30 switches on the beam course, and 0
  /// makes ScoreSum skip saving.
  /// </summary>
  private int currentStageNumber = 1;

  /// <summary>
  /// Static, so the rank of the most recent goal stays readable from elsewhere. ScoreSum writes it.
  /// </summary>
  public static StagePlayRecord.Rank currentRank;

  public HoppingJoypad joystick;

  [SerializeField]
  private PlayerControl playerControl;

  public PositionBar positionBar;

  [SerializeField]
  private TimeValue timeValue;

  [SerializeField]
  private MyLife life;

  [SerializeField]
  private CoinDisplay coinDisplay;

  /// <summary>
  /// Set by Continue and never cleared during the run; once true, ScoreSum forces rank D.
  /// </summary>
  private bool isUsedContinue;

  [SerializeField]
  private Animator reachStartLineMessage;

  /// <summary>
  /// Empty until SetRankNeedScores replaces it. ScoreSum looks up all five ranks, so a missing key
  /// throws KeyNotFoundException at the goal.
  /// </summary>
  private Dictionary<StagePlayRecord.Rank, long> rankNeedScore = new Dictionary<StagePlayRecord.Rank, long>();

  /// <summary>
  /// Same contract as rankNeedScore: SetRankAllowDeath must provide an entry for every rank before
  /// Goal runs.
  /// </summary>
  private Dictionary<StagePlayRecord.Rank, bool> rankAllowDeath = new Dictionary<StagePlayRecord.Rank, bool>();

  /// <summary>
  /// Continues used this run, reported in both analytics events.
  /// </summary>
  private int countOfContinue = 0;

  [SerializeField]
  private StagePanelRoot StagePanelRoot;
  private AudioSource audioSource;
  public AudioClip audioClipBgm;

  public GameObject[] Beam1;
  /// <summary>
  /// Return points for Beam1. On stage 30, Initialize overwrites the first 14 entries with the
  /// beams' scene positions, and a beam that passes its limit is snapped back here.
  /// </summary>
  private Vector3[] Beam1Pos = {
   new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
  };
  /// <summary>
  /// Parent of the Beam1 group, active only on stage 30.
  /// </summary>
  public GameObject Beam1Obj;

  public GameObject[] Beam2;
  /// <summary>
  /// Return points for Beam2. Initialize fills the first 20 from the scene.
  /// </summary>
  private Vector3[] Beam2Pos = {
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
  };
  public GameObject Beam2Obj;

  public GameObject[] Beam3;
  /// <summary>
  /// Return points for Beam3. Initialize fills the first 7.
  /// </summary>
  private Vector3[] Beam3Pos = {
   new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
  };
  public GameObject Beam3Obj;

  public GameObject[] Beam4;
  /// <summary>
  /// Return points for Beam4. Initialize fills the first 68, so Beam4 must hold at least 68
  /// objects.
  /// </summary>
  private Vector3[] Beam4Pos = {
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
  };
  public GameObject Beam4Obj;

  public GameObject[] Beam5;
  /// <summary>
  /// Return points for Beam5. Initialize fills the first 60, so Beam5 must hold at least 60
  /// objects.
  /// </summary>
  private Vector3[] Beam5Pos = {
   new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
    new Vector3(0, 0, 0),
  };
  public GameObject Beam5Obj;

  /// <summary>
  /// Bonus indexed directly by remaining life, so life must be 0 to 5 or the lookup throws; for
  /// example, 3 lives gives 8000.
  /// </summary>
  private int[] ScoreLifeTable = {
    0, 1000, 5000, 8000, 15000, 30000
  };

  /// <summary>
  /// Static selector for FixedUpdate: values 0 to 4 run BeamMove1 to BeamMove5, and any other
  /// value, such as the 5 from BeamStateChange, moves no beams. Being static, it keeps its value
  /// across scene loads.
  /// </summary>
  public static int beamState;

  MaxComboCount maxComboCount;

  /// <summary>
  /// Release gates for staggered beam groups. Each is cleared in Initialize and on every PRE_PLAY
  /// frame, and set once a lead beam of an earlier group crosses a z threshold.
  /// </summary>
  bool[] isBeam1Start = new bool[3];
  bool isBeam2Start;
  bool[] isBeam4Start = new bool[6];
  bool[] isBeam5Start = new bool[3];

  /// <summary>
  /// Displacements added per fixed step, assigned in Initialize.
  /// </summary>
  private Vector3 beam1Speed = new Vector3(0, 0, 0);
  private Vector3 beam2_0Speed = new Vector3(0, 0, 0);
  private Vector3 beam2_1Speed = new Vector3(0, 0, 0);
  private Vector3 beam3Speed = new Vector3(0, 0, 0);
  private Vector3 beam4_0Speed = new Vector3(0, 0, 0);
  private Vector3 beam4_1Speed = new Vector3(0, 0, 0);
  private Vector3 beam5_0Speed = new Vector3(0, 0, 0);
  private Vector3 beam5_1Speed = new Vector3(0, 0, 0);
  private Vector3 beam5_2Speed = new Vector3(0, 0, 0);


  void Awake() {

  }

  void Start() {
    // The stage number must be loaded before Initialize, which branches on it.
    currentStageNumber = SaveManager.loadSelectedStageNumber();
    isUsedContinue = false;
    Initialize();
  }

  void Update() {
    switch (gameState) {
    case GAME_STATE.PLAYINGSTANDBY:
      // Stop floor
      PanelFloorMove.FloorMoveEnd();
      PanelFloorMove2.FloorMove2End();

      // The joystick is hidden again every frame while waiting, rather than once on entry.
      joystick.Hide();
      break;
    case GAME_STATE.PRE_PLAY:
      // Clearing the gates every frame until the start line is reached means the beams always
      // begin their stagger from the first group.
      isBeam1Start[0] = false;
      isBeam1Start[1] = false;
      isBeam1Start[2] = false;
      isBeam2Start = false;
      isBeam4Start[0] = false;
      isBeam4Start[1] = false;
      isBeam5Start[0] = false;
      isBeam5Start[1] = false;
      isBeam5Start[2] = false;
      // 実験表示
      joystick.AnywhereJoystick();
      joystick.Move();
      // Start floor
      PanelFloorMove.FloorMoveStart();
      PanelFloorMove2.FloorMove2Start();
      break;
    case GAME_STATE.PLAYINGGAME:
      // The joystick is repositioned and read each frame only while actually playing or in
      // pre-play.
      joystick.AnywhereJoystick();
      joystick.Move();
      break;
    case GAME_STATE.GAMEOVER:
      joystick.Hide();
      break;
    case GAME_STATE.GOAL:
      joystick.Hide();
      break;
    }
  }

  /// <summary>
  /// Beams advance in fixed steps, so their speeds are per step rather than per frame. On stage 30
  /// the beam group is re-chosen every step, even outside PLAYINGGAME.
  /// </summary>
  void FixedUpdate() {
    if(currentStageNumber == 30) {
      BeamStateChange();
    }
    
    if (gameState == GAME_STATE.PLAYINGGAME) {
      switch (beamState) {
      case 0:
        BeamMove1();
        break;
      case 1:
        BeamMove2();
        break;
      case 2:
        BeamMove3();
        break;
      case 3:
        BeamMove4();
        break;
      case 4:
        BeamMove5();
        break;
      }
      // Change bgm
      playerControl.BgmChange();
    }
  }

  /// <summary>
  /// Chooses the beam group from the player's local z and restarts both floor movers while inside a
  /// beam section. For example, z = -280 falls in (-301.5, -262.5) and gives 1. Positions between
  /// ranges, such as -350 or -200, give 5, which moves nothing.
  /// </summary>
  void BeamStateChange() {
    // 1st Beam
    if (playerControl.transform.localPosition.z < -387) {
      PanelFloorMove.FloorMoveStart();
      PanelFloorMove2.FloorMove2Start();
      // Runs every step while the player is in this section, so the floors are re-started each
      // time rather than once.
      beamState = 0;
    } else if (playerControl.transform.localPosition.z > -301.5 && playerControl.transform.localPosition.z < -262.5) {
      PanelFloorMove.FloorMoveStart();
      PanelFloorMove2.FloorMove2Start();
      beamState = 1;
    }
    // 3rd Beam
    else if (playerControl.transform.localPosition.z > -258 && playerControl.transform.localPosition.z < -205.5) {
      PanelFloorMove.FloorMoveStart();
      PanelFloorMove2.FloorMove2Start();
      beamState = 2;
    }
    // 4th Beam
    else if (playerControl.transform.localPosition.z > -189 && playerControl.transform.localPosition.z < -132) {
      PanelFloorMove.FloorMoveStart();
      PanelFloorMove2.FloorMove2Start();
      beamState = 3;
    }
    // 5th Beam
    else if (playerControl.transform.localPosition.z > -73.5 && playerControl.transform.localPosition.z < 0) {
      // From the last section on, the first four groups are destroyed and the floors stop.
      // Initialize only toggles activity, so it cannot bring them back.
      DestroyBeam();
      PanelFloorMove.FloorMoveEnd();
      PanelFloorMove2.FloorMove2End();
      beamState = 4;
    }
    else beamState = 5;
  }

  /// <summary>
  /// Destroys the first four beam parents; the fifth is left for Goal to destroy.
  /// </summary>
  void DestroyBeam() {
    Destroy(Beam1Obj);
    Destroy(Beam2Obj);
    Destroy(Beam3Obj);
    Destroy(Beam4Obj);
  }

  // 1次元板
  void BeamMove1() {
   
      // 右側ビーム1
      for (int i = 0; i < 7; i += 2) {
        // The right-hand even beams (0, 2, 4, 6) always move toward lower z by 0.07 per step.
        // Below -328.5 each one jumps back to its recorded start, so they loop.
        Beam1[i].transform.localPosition += beam1Speed;
        if (Beam1[i].transform.localPosition.z < -328.5) {
          Beam1[i].transform.localPosition = Beam1Pos[i];
        }
      }
      // 右側ビーム2
      if (isBeam1Start[0]) {
        for (int i = 1; i < 7; i += 2) {
          // The right-hand odd beams (1, 3, 5) join only after Beam1[0] has reached -316.5, which
          // offsets them from the even set.
          Beam1[i].transform.localPosition += beam1Speed;
          if (Beam1[i].transform.localPosition.z < -328.5) {
            Beam1[i].transform.localPosition = Beam1Pos[i];
          }
        }
      }
      // 左側ビーム1
      if (isBeam1Start[1]) {
        for (int i = 7; i < 14; i += 2) {
          // The left group 7, 9, 11, 13 waits for Beam1[1], so it lags the right-hand odd beams.
          Beam1[i].transform.localPosition += beam1Speed;
          if (Beam1[i].transform.localPosition.z < -328.5) {
            Beam1[i].transform.localPosition = Beam1Pos[i];
          }
        }
      }
      // 左側ビーム2
      if (isBeam1Start[2]) {
        for (int i = 8; i < 14; i += 2) {
          // The last left group, 8, 10 and 12, is released by Beam1[7], the lead of the previous
          // left group.
          Beam1[i].transform.localPosition += beam1Speed;
          if (Beam1[i].transform.localPosition.z < -328.5) {
            Beam1[i].transform.localPosition = Beam1Pos[i];
          }
        }
      }
      // Each threshold uses the lead beam of the group released just before, so the four groups
      // start one after another. The flags then stay true until the next reset.
      if (Beam1[0].transform.localPosition.z < -316.5) {
        isBeam1Start[0] = true;
      }
      if (Beam1[1].transform.localPosition.z < -318.0) {
        isBeam1Start[1] = true;
      }
      if (Beam1[7].transform.localPosition.z < -316.5) {
        isBeam1Start[2] = true;
      }
    
  }

  // 2次元板
  void BeamMove2() {
    // ビーム１
    for (int i = 0; i < 10; i += 2) {
      // Even beams 0 to 8 run toward lower z and wrap below -249. Odd beams 1 to 9 run the other
      // way at +0.07 and wrap above -232.5, so the two sets cross.
      Beam2[i].transform.localPosition += beam2_0Speed;
      if (Beam2[i].transform.localPosition.z < -249) {
        Beam2[i].transform.localPosition = Beam2Pos[i];
      }
    }
    // ビーム２
    for (int i = 1; i < 10; i += 2) {
      Beam2[i].transform.localPosition += beam2_1Speed;
      if (Beam2[i].transform.localPosition.z > -232.5) {
        Beam2[i].transform.localPosition = Beam2Pos[i];
      }
    }
    if (isBeam2Start) {
      // ビーム３
      for (int i = 11; i < 20; i += 2) {
        // Beams 10 to 19 repeat the same two-way pattern, released once Beam2[0] has gone below
        // -241.5.
        Beam2[i].transform.localPosition += beam2_1Speed;
        if (Beam2[i].transform.localPosition.z > -232.5) {
          Beam2[i].transform.localPosition = Beam2Pos[i];
        }
      }
      // ビーム４
      for (int i = 10; i < 20; i += 2) {
        Beam2[i].transform.localPosition += beam2_0Speed;
        if (Beam2[i].transform.localPosition.z < -249) {
          Beam2[i].transform.localPosition = Beam2Pos[i];
        }
      }
    }
    if (Beam2[0].transform.localPosition.z < -241.5) {
      isBeam2Start = true;
    }
  }

  // 3次元
  void BeamMove3() {
   
      // The seven Beam3 beams move at -0.10 per step. Instead of wrapping, each is deactivated
      // once below -204, so this group passes through only once.
      for (int i = 0; i < 7; i++) {
        Beam3[i].transform.localPosition += beam3Speed;
        if (Beam3[i].transform.localPosition.z < -204) {
          Beam3[i].SetActive(false);
        }
      }
    
  }

  // 4次元板
  void BeamMove4() {
    // ビーム1
    for (int i = 0; i < 9; i++) {
      // Beams 0 to 8 move toward lower z and wrap below -133.5; beams 9 to 16 move toward higher z
      // and wrap above -103.5.
      Beam4[i].transform.localPosition += beam4_0Speed;
      if (Beam4[i].transform.localPosition.z < -133.5) {
        Beam4[i].transform.localPosition = Beam4Pos[i];
      }
    }
    // ビーム2
    for (int i = 9; i < 17; i++) {
      Beam4[i].transform.localPosition += beam4_1Speed;
      if (Beam4[i].transform.localPosition.z > -103.5) {
        Beam4[i].transform.localPosition = Beam4Pos[i];
      }
    }
    // ビーム3
    for (int i = 51; i < 60; i++) {
      // Beams 51 to 59 are not moved here; they are only returned to their start once their x
      // exceeds 33.
      if (Beam4[i].transform.localPosition.x > 33) {
        Beam4[i].transform.localPosition = Beam4Pos[i];
      }
    }
    // ビーム4
    for (int i = 60; i < 68; i++) {
      // Beams 60 to 67 are likewise only returned to their start, when their x drops below 3.
      if (Beam4[i].transform.localPosition.x < 3) {
        Beam4[i].transform.localPosition = Beam4Pos[i];
      }
    }
    if (isBeam4Start[0]) {
      // ビーム5
      for (int i = 17; i < 26; i++) {
        // The second set, 17 to 33, is released when Beam4[0] drops below -112.5.
        Beam4[i].transform.localPosition += beam4_0Speed;
        if (Beam4[i].transform.localPosition.z < -133.5) {
          Beam4[i].transform.localPosition = Beam4Pos[i];
        }
      }
      // ビーム6
      for (int i = 26; i < 34; i++) {
        Beam4[i].transform.localPosition += beam4_1Speed;
        if (Beam4[i].transform.localPosition.z > -103.5) {
          Beam4[i].transform.localPosition = Beam4Pos[i];
        }
      }
    }
    if (isBeam4Start[1]) {
      // ビーム7
      for (int i = 34; i < 44; i++) {
        // The third set, 34 to 50, waits for Beam4[17], the lead of the second set, so the three
        // sets are chained.
        Beam4[i].transform.localPosition += beam4_0Speed;
        if (Beam4[i].transform.localPosition.z < -133.5) {
          Beam4[i].transform.localPosition = Beam4Pos[i];
        }
      }
      // ビーム8
      for (int i = 44; i < 51; i++) {
        Beam4[i].transform.localPosition += beam4_1Speed;
        if (Beam4[i].transform.localPosition.z > -103.5) {
          Beam4[i].transform.localPosition = Beam4Pos[i];
        }
      }
    }
    if (Beam4[0].transform.localPosition.z < -112.5) {
      isBeam4Start[0] = true;
    }
    if (Beam4[17].transform.localPosition.z < -112.5) {
      isBeam4Start[1] = true;
    }
  }

  // 5次元板
  void BeamMove5() {
    // ビーム１
    for (int i = 0; i < 25; i++) {
      // Beams 0 to 24 form two interleaved sets picked by the case lists. The first set always
      // moves at -0.20 per step, and the complementary set is gated by isBeam5Start[0]. Both sets
      // wrap below -63.5.
      switch (i) {
      case 0:
      case 3:
      case 5:
      case 7:
      case 9:
      case 12:
      case 13:
      case 15:
      case 18:
      case 19:
      case 22:
      case 24:
        Beam5[i].transform.localPosition += beam5_0Speed;
        if (Beam5[i].transform.localPosition.z < -63.5) {
          Beam5[i].transform.localPosition = Beam5Pos[i];
        }
        break;
      }
      if (isBeam5Start[0]) {
        switch (i) {
        case 1:
        case 2:
        case 4:
        case 6:
        case 8:
        case 10:
        case 11:
        case 14:
        case 16:
        case 17:
        case 20:
        case 21:
        case 23:
          Beam5[i].transform.localPosition += beam5_0Speed;
          if (Beam5[i].transform.localPosition.z < -63.5) {
            Beam5[i].transform.localPosition = Beam5Pos[i];
          }
          break;
        }
      }
    }
    // ビーム２
    for (int i = 35; i < 60; i++) {
      // Beams 35 to 59 reuse the same split pattern offset by 35, gated by isBeam5Start[1] and
      // isBeam5Start[2] respectively.
      if (isBeam5Start[1]) {
        switch (i) {
        case 35:
        case 38:
        case 40:
        case 42:
        case 44:
        case 47:
        case 48:
        case 50:
        case 53:
        case 54:
        case 57:
        case 59:
          Beam5[i].transform.localPosition += beam5_0Speed;
          if (Beam5[i].transform.localPosition.z < -63.5) {
            Beam5[i].transform.localPosition = Beam5Pos[i];
          }
          break;
        }
      }
      if (isBeam5Start[2]) {
        switch (i) {
        case 36:
        case 37:
        case 39:
        case 41:
        case 43:
        case 45:
        case 46:
        case 49:
        case 51:
        case 52:
        case 55:
        case 56:
        case 58:
          Beam5[i].transform.localPosition += beam5_0Speed;
          if (Beam5[i].transform.localPosition.z < -63.5) {
            Beam5[i].transform.localPosition = Beam5Pos[i];
          }
          break;
        }
      }
    }

    // ビーム３
    for (int i = 25; i < 30; i++) {
      // Beams 25 to 29 move diagonally, +0.07 in x and -0.07 in z per step, and wrap once z is
      // below -58.
      Beam5[i].transform.localPosition += beam5_1Speed;
      if (Beam5[i].transform.localPosition.z < -58.0) {
        Beam5[i].transform.localPosition = Beam5Pos[i];
      }
    }
    // ビーム４
    for (int i = 30; i < 35; i++) {
      if (Beam5[i].transform.localPosition.z < -58.0) {
      }
    }
    // Beam5[0] releases the second set of 0 to 24, Beam5[1] releases the first set of 35 to 59,
    // and Beam5[35] releases the rest.
    if (Beam5[0].transform.localPosition.z < -13.5f) {
      isBeam5Start[0] = true;
    }
    if (Beam5[1].transform.localPosition.z < -23.0f) {
      isBeam5Start[1] = true;
    }
    if (Beam5[35].transform.localPosition.z < -13.5f) {
      isBeam5Start[2] = true;
    }
  }

  /// <summary>
  /// Resets the stage to standby and sets every beam gate and speed. On stage 30 it records each
  /// beam's scene position as its wrap target, so the beams must still be at their start positions
  /// when this runs; other stages hide all beam parents instead.
  /// </summary>
  void Initialize() {
    gameState = GAME_STATE.PLAYINGSTANDBY;

    // Cached for Goal, which calls Hide on it without a null check.
    maxComboCount = FindObjectOfType<MaxComboCount>();
    gameover_board.Hide();

    isBeam1Start[0] = false;
    isBeam1Start[1] = false;
    isBeam1Start[2] = false;
    isBeam2Start = false;
    isBeam4Start[0] = false;
    isBeam4Start[1] = false;
    isBeam5Start[0] = false;
    isBeam5Start[1] = false;
    isBeam5Start[2] = false;

    // ビーム1のｽﾋﾟｰﾄﾞ
    beam1Speed = new Vector3(0, 0, -0.07f);
    // ビーム2の後方のｽﾋﾟｰﾄﾞ
    beam2_0Speed = new Vector3(0, 0, -0.07f);
    // ビーム2の前方のｽﾋﾟｰﾄﾞ
    beam2_1Speed = new Vector3(0, 0, 0.07f);
    // ビーム3のｽﾋﾟｰﾄﾞ
    beam3Speed = new Vector3(0, 0, -0.10f);
    // ビーム4の後方のｽﾋﾟｰﾄﾞ
    beam4_0Speed = new Vector3(0, 0, -0.07f);
    // ビーム4の前方のｽﾋﾟｰﾄﾞ
    beam4_1Speed = new Vector3(0, 0, 0.07f);
    // ビーム5の後方のｽﾋﾟｰﾄﾞ
    beam5_0Speed = new Vector3(0, 0, -0.20f);
    // ビーム5の右横のｽﾋﾟｰﾄﾞ
    beam5_1Speed = new Vector3(0.07f, 0, -0.07f);
    // ビーム5の左横のｽﾋﾟｰﾄﾞ
    beam5_2Speed = new Vector3(-0.07f, 0, -0.07f);

    if(currentStageNumber == 30) {
      Beam1Obj.SetActive(true);
      Beam2Obj.SetActive(true);
      Beam3Obj.SetActive(true);
      Beam4Obj.SetActive(true);
      Beam5Obj.SetActive(true);

      // The loop counts fix the minimum sizes of the Beam arrays: 14, 20, 7, 68 and 60.
      for(int i=0; i<14; ++i) {
        Beam1Pos[i] = Beam1[i].transform.localPosition;
      }
      for(int i=0; i<20; ++i) {
        Beam2Pos[i] = Beam2[i].transform.localPosition;
      }
      for(int i=0; i < 7; ++i) {
        Beam3Pos[i]  = Beam3[i].transform.localPosition;
      }
      for(int i=0; i < 68; ++i) {
        Beam4Pos[i] = Beam4[i].transform.localPosition;
      }
      for(int i=0; i < 60; ++i) {
        Beam5Pos[i] = Beam5[i].transform.localPosition;
      }


    }
    else {
      Beam1Obj.SetActive(false);
      Beam2Obj.SetActive(false);
      Beam3Obj.SetActive(false);
      Beam4Obj.SetActive(false);
      Beam5Obj.SetActive(false);
    }
  }

  private void GameStandby() {
    // デバッグ用　スタートへ移動
    if (Input.GetKey(KeyCode.Space)) {
      // Space jumps straight to PLAYINGGAME.
      gameState = GAME_STATE.PLAYINGGAME;
    }
  }

  /// <summary>
  /// Moves from standby to PRE_PLAY, where Update resets the beam gates and starts the floors until
  /// the start line is crossed.
  /// </summary>
  public void GamePreStart() {
    gameState = GAME_STATE.PRE_PLAY;
    playerControl.StartPlayGame();
    positionBar.Play();
  }

  /// <summary>
  /// Only counts while in PRE_PLAY, so repeated triggers after the start cannot restart the timer
  /// or replay the message.
  /// </summary>
  public void OnTriggerEnterStartLine() {
    if (gameState == GAME_STATE.PRE_PLAY) {
      GameStart();
      reachStartLineMessage.Play("Show");
    }
  }

  /// <summary>
  /// Starts the timer only here, so the time between pre-start and the start line is not counted.
  /// </summary>
  private void GameStart() {
    gameState = GAME_STATE.PLAYINGGAME;
    playerControl.StartPlayGame();
    timeValue.StartGame();
    positionBar.Play();
  }

  /// <summary>
  /// Finishes the run: it stops the stage gimmicks, shows the result dialog, and computes and saves
  /// the score before telling SceneHopping.
  /// </summary>
  public void Goal() {
    gameState = GAME_STATE.GOAL;

    Destroy(Beam5Obj);
    //ステージのｷﾞﾐｯｸストップ.

    if (StagePanelRoot != null) {
      // Stage 30 skips the panel root's goal handling.
      if(currentStageNumber != 30) {
        StagePanelRoot.OnGoal();
      }
    }

    maxComboCount.Hide();
    goalDialog.Show();
    timeValue.Stop();
    positionBar.Goal();

    // ScoreSum reads the timer, so it runs after the Stop call.
    ScoreSum();

    SceneHopping sceneHopping = GetComponent<SceneHopping>();
    if (sceneHopping != null) {
      sceneHopping.OnGoal();
    }
  }

  /// <summary>
  /// Stops the clock on entering the goal area, before Goal itself runs.
  /// </summary>
  public void OnEnterGoalArea() {
    timeValue.Stop();
  }

  public void SceneReset() {
    gameover_board.Hide();
  }

  /// <summary>
  /// Switches to GAMEOVER, which hides the joystick and stops beam movement. Continue is accepted
  /// only from this state.
  /// </summary>
  public void GameOver() {
    gameState = GAME_STATE.GAMEOVER;

    audioSource = GetComponent<AudioSource>();
    audioSource.clip = audioClipBgm;
    audioSource.Play();
    // Clearing loop after Play still stops the already-playing clip from repeating.
    audioSource.loop = false;

    gameover_board.Show();
    playerControl.GameOver();
    timeValue.Stop();

    // ゲームオーバーのデータをAnalyticsに送信する
    SendAnalyticsDataAtGameOver(
      currentStageNumber,
      life.nokori_life,
      timeValue.march_time,
      playerControl.longestCombo,
      coinDisplay.coin,
      countOfContinue);
  }

  /// <summary>
  /// Adds four parts. Time gives round(leftTime) × 1000, life uses the table, and combo and coin
  /// come from the Score object. For example, 42.6 s → 43000, 3 lives → 8000, combo 1200 and coins
  /// 500 give 52700.
  /// </summary>
  void ScoreSum() {
    float RemeinTime = timeValue.leftTime;
    int time_score = (int)Mathf.Round(RemeinTime) * 1000;
    goalDialog.SetTime(RemeinTime, time_score);

    int NokoriLife = life.nokori_life;
    int life_table_score = ScoreLifeTable[NokoriLife];
    goalDialog.SetLife(NokoriLife, life_table_score);

    int maxCombo = playerControl.longestCombo;
    int combo_score = FindObjectOfType<Score>().now_score_combo;
    int coin_score = FindObjectOfType<Score>().now_score_coin;
    goalDialog.SetCombo(maxCombo, combo_score);

    int sum_score = time_score;
    // Each part is added only if it fits below int.MaxValue; a part that would overflow is skipped
    // entirely rather than clamped.
    if ((int.MaxValue - sum_score) >= life_table_score) sum_score += life_table_score;
    if ((int.MaxValue - sum_score) >= combo_score) sum_score += combo_score;
    if ((int.MaxValue - sum_score) >= coin_score) sum_score += coin_score;

    goalDialog.SetTotalScore(sum_score);

    // Rank checks run from D up to S, and each one that passes overwrites the last, so the highest
    // rank satisfied wins. A rank whose allow-death flag is false also needs zero deaths.
    StagePlayRecord.Rank currentRank = StagePlayRecord.Rank.D;

    if ((sum_score >= rankNeedScore[StagePlayRecord.Rank.D]) &&
        (rankAllowDeath[StagePlayRecord.Rank.D] == true || playerControl.CountOfDead() == 0)) {
      currentRank = StagePlayRecord.Rank.D;
    }
    if ((sum_score >= rankNeedScore[StagePlayRecord.Rank.C]) &&
        (rankAllowDeath[StagePlayRecord.Rank.C] == true || playerControl.CountOfDead() == 0)) {
      currentRank = StagePlayRecord.Rank.C;
    }
    if ((sum_score >= rankNeedScore[StagePlayRecord.Rank.B]) &&
        (rankAllowDeath[StagePlayRecord.Rank.B] == true || playerControl.CountOfDead() == 0)) {
      currentRank = StagePlayRecord.Rank.B;
    }
    if ((sum_score >= rankNeedScore[StagePlayRecord.Rank.A]) &&
        (rankAllowDeath[StagePlayRecord.Rank.A] == true || playerControl.CountOfDead() == 0)) {
      currentRank = StagePlayRecord.Rank.A;
    }
    // S additionally requires that no continue was used.
    if ((sum_score >= rankNeedScore[StagePlayRecord.Rank.S]) &&
        !isUsedContinue &&
        (rankAllowDeath[StagePlayRecord.Rank.S] == true || playerControl.CountOfDead() == 0)) {
      currentRank = StagePlayRecord.Rank.S;
    }
    // Any continue forces D, even when a higher rank passed.
    if (isUsedContinue) {
      currentRank = StagePlayRecord.Rank.D;
    }

    goalDialog.SetRank(StagePlayRecord.Rank2String(currentRank));
    GameMain.currentRank = currentRank;

    StagePlayRecord newRecord = new StagePlayRecord();
    newRecord.combo = maxCombo;
    newRecord.life = NokoriLife;
    newRecord.rank = currentRank;
    newRecord.time = timeValue.march_time;
    newRecord.totalScore = sum_score;

    // Stage 0 skips saving, the coin total and the server sync; analytics are still sent.
    if (currentStageNumber != 0) {
      StagePlayRecord oldRecord = SaveManager.loadStageRecord(currentStageNumber);
      // The new-record flag compares totals before merging, so it reflects this run against the
      // old best.
      goalDialog.SetNewRecord((newRecord.totalScore > oldRecord.totalScore));
      newRecord.combo = (newRecord.combo > oldRecord.combo ? newRecord.combo : oldRecord.combo);
      newRecord.life = (newRecord.life > oldRecord.life ? newRecord.life : oldRecord.life);
      // The rank kept is whichever compares greater as an enum value.
      newRecord.rank = (newRecord.rank > oldRecord.rank ? newRecord.rank : oldRecord.rank);
      // A lower time wins, but an old time of 0 or less counts as no record; for example, old 0
      // and new 75.2 keeps 75.2.
      newRecord.time = (newRecord.time < oldRecord.time || oldRecord.time <= 0 ? newRecord.time : oldRecord.time);
      newRecord.totalScore = (newRecord.totalScore > oldRecord.totalScore ? newRecord.totalScore : oldRecord.totalScore);

      SaveManager.saveStageRecord(currentStageNumber, newRecord);

      SaveManager.addCoinCount(coinDisplay.coin);

      ServerSynchronizer.Save();
    }

    // ゴールのデータをAnalyticsに送信する
    SendAnalyticsDataAtGoal(
        currentStageNumber,
        NokoriLife,
        timeValue.march_time,
        maxCombo,
        sum_score,
        coinDisplay.coin,
(int)playerControl.CountOfDead(),
        countOfContinue,
        newRecord.totalScore
    );

  }

  /// <summary>
  /// Returns from game over to play without going back through PRE_PLAY, so the beam gates keep
  /// their state.
  /// </summary>
  public void Continue() {
    if (gameState == GAME_STATE.GAMEOVER) {
      gameover_board.Hide();
      gameState = GAME_STATE.PLAYINGGAME;
      timeValue.Continue();
      playerControl.Continue();

      isUsedContinue = true;

      // The count stops at int.MaxValue instead of wrapping to a negative value.
      if (countOfContinue < int.MaxValue) { countOfContinue++; }
    }
  }

  /// <summary>
  /// Replaces the threshold map by reference. It must hold all five ranks before Goal.
  /// </summary>
  public void SetRankNeedScores(Dictionary<StagePlayRecord.Rank, long> rankNeedScore) {
    this.rankNeedScore = rankNeedScore;
  }

  /// <summary>
  /// Replaces the death-permission map by reference. It also needs all five ranks.
  /// </summary>
  public void SetRankAllowDeath(Dictionary<StagePlayRecord.Rank, bool> rankAllowDeath) {
    this.rankAllowDeath = rankAllowDeath;
  }

  // ゴール時のデータをAnalyticsに送信する
  void SendAnalyticsDataAtGoal(int stageNumber, int leftoverLife, float elapsedTime, int longestCombo, int totalScore, int gotCoin, int lostLife, int continueCount, int hiScore) {
    // Unity Analytics custom event; the values are boxed into an object dictionary keyed by fixed
    // labels, and the last one is the merged best total.
    var eventName = "kohanechan.goal";
    var eventData = new Dictionary<string, object>() {
      { "stage number", stageNumber },
      { "leftover life", leftoverLife },
      { "elapsed time", elapsedTime },
      { "longest combo", longestCombo },
      { "total score", totalScore },
      { "got coin", gotCoin },
      { "lost life", lostLife },
      { "continue count", continueCount },
      { "hi score", hiScore },
    };
    Analytics.CustomEvent(eventName, eventData);
  }

  // ゲームオーバー時のデータをAnalyticsに送信する
  void SendAnalyticsDataAtGameOver(int stageNumber, int leftoverLife, float elapsedTime, int longestCombo, int gotCoin, int continueCount) {
    // Game-over counterpart of the goal event, without the score, deaths and best-total fields.
    var eventName = "kohanechan.gameover";
    var eventData = new Dictionary<string, object>() {
      { "stage number", stageNumber },
      { "leftover life", leftoverLife },
      { "elapsed time", elapsedTime },
      { "longest combo", longestCombo },
      { "got coin", gotCoin },
      { "continue count", continueCount }
    };
    Analytics.CustomEvent(eventName, eventData);
  }
}
