// Host part: builds each scene that the game's scripts run in, with the objects, components and
// inspector values that the scripts read (Unity would load these from its scene files).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Each builder creates, for one scene, the objects, components and field values that the scene's
/// scripts read. RegisterAll must run before Engine.LoadScene, as Program calls them, so that the
/// loaded name has a builder.
/// </summary>
public static class Scenes
{
	/// <summary>Registers every scene's builder with the stand-in engine.</summary>
	public static void RegisterAll()
	{
		// This name must match the string Program passes to Engine.LoadScene. SceneWorld and
		// SceneKohaneRoom map to the builders World and Room, whose names differ from the scene
		// names.
		Register("ScenePlayingGame", PlayingGame);
		Register("SceneWorld", World);
		Register("SceneKohaneRoom", Room);
		Register("SceneTreasureBox", SceneTreasureBox);
		Register("SceneKohaneBox", SceneKohaneBox);
		Register("SceneTitle", SceneTitle);
		Register("SceneOption", SceneOption);
		Register("SceneProfile", SceneProfile);
		Register("SceneCredit", SceneCredit);
		Register("SceneDebugRoomGroomParameter", SceneDebugRoomGroomParameter);
	}

	static void Register(string name, Action builder)
	{
		// The Contains check keeps Application.Scenes free of duplicates when RegisterAll runs
		// twice, but Engine.RegisterScene is still called again for that name.
		if (!Application.Scenes.Contains(name)) Application.Scenes.Add(name);
		Engine.RegisterScene(name, builder);
	}

	// helpers shared by the builders
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		// The GameObject constructor adds the components in the order the array lists them.
		var go = new GameObject(name, components);
		// With worldPositionStays false, the child keeps its local position, rotation and scale,
		// so the values the builders set later are relative to the parent.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}
	public static GameObject Ui(string name, Transform parent, params Type[] components)
	{
		// RectTransform goes first so that UI scripts find one. For example, Ui("X", p,
		// typeof(Image)) passes {RectTransform, Image}, and no extra types gives a one-element
		// array.
		var types = new Type[components.Length + 1];
		types[0] = typeof(RectTransform);
		components.CopyTo(types, 1);
		return Obj(name, parent, types);
	}
	public static T Add<T>(string name, Transform parent) where T : Component
	{
		// This is the one T that Obj just added, so GetComponent cannot miss.
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}
	public static T[] Many<T>(int n, Func<int, T> make)
	{
		var a = new T[n];
		// make runs once per index, from 0 to n-1 in order, before Many returns. An n of 0 gives
		// an empty array.
		for (int i = 0; i < n; i++) a[i] = make(i);
		return a;
	}
	/// <summary>
	/// One shared array of ten sprites, where index d holds the sprite for digit d. Every
	/// PictureNumber and the goal's stage-number board get this same array instance.
	/// </summary>
	static readonly Sprite[] digitArt = Many(10, i => Art("number_" + i));
	/// <summary>A number shown as digit images: one Image per place, ones first, and the ten digit sprites.</summary>
	public static PictureNumber Number(string name, Transform parent) { return Digits<PictureNumber>(Ui(name, parent), 9); }
	/// <summary>
	/// This overload first makes a fresh UI object named name under parent, then fills it like the
	/// GameObject overload.
	/// </summary>
	public static T Digits<T>(string name, Transform parent, int places) where T : PictureNumber { return Digits<T>(Ui(name, parent), places); }
	public static T Digits<T>(GameObject go, int places) where T : PictureNumber
	{
		// The number component goes on go itself, and its digit Images become children of go.
		var number = go.AddComponent<T>();
		Set(number, "numberSprites", digitArt);
		// places Images named Digit0 up to Digit(places-1) are added under go. For example, places
		// 9 gives Digit0..Digit8, and the array index follows the child's number.
		Set(number, "digits", Many(places, i => Ui("Digit" + i, go.transform, typeof(Image)).GetComponent<Image>()));
		return number;
	}
	/// <summary>
	/// The asset carries only a name, which is enough for scripts that hold or compare clips.
	/// </summary>
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	/// <summary>
	/// As with Clip, only the name is set.
	/// </summary>
	public static Sprite Art(string name) { return new Sprite { name = name }; }
	/// <summary>Sets a field the inspector would set, public or [SerializeField] private.</summary>
	public static void Set(object target, string field, object value)
	{
		// The loop climbs from the runtime type through its base types. With DeclaredOnly, each
		// step sees only that class's own fields, so a private field declared in a base class is
		// reached only at that base's step.
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
			// The first match wins, so a field in the most derived class hides a same-named base
			// field. Only one field is ever set.
			if (f != null) { f.SetValue(target, value); return; }
		}
		// A misspelt or renamed field name stops the scene build here instead of leaving the
		// script's field unset.
		throw new MissingFieldException(target.GetType().Name, field);
	}

	// builds ScenePlayingGame, the stage play scene, with the panel prefabs that the stage loader places.
	static void PlayingGame()
	{
		// This canvas parents all of the play scene's HUD and dialogs.
		var canvas = Ui("Canvas", null, typeof(Canvas)).transform;
		var camera = Obj("Main Camera", null, typeof(Camera));
		// Unity's Camera.main looks up a camera by this tag.
		camera.tag = "MainCamera";
		// WithCamera receives the camera's GameObject, not the Camera component.
		Set(Obj("WithCamera", null, typeof(WithCamera)).GetComponent<WithCamera>(), "mainCamera", camera);

		// GameMain with the scene controller, the lottery, the stick and the music
		var main = Obj("GameMain", null, typeof(AudioSource), typeof(GameMain), typeof(SceneHopping), typeof(LottelyTreasure), typeof(HoppingJoypad));
		// GameMain, SceneHopping, LottelyTreasure and HoppingJoypad all share one GameObject, so
		// each one's GetComponent calls find the others.
		var gameMain = main.GetComponent<GameMain>();
		var joypad = main.GetComponent<HoppingJoypad>();
		// The stick knob and its base are separate canvas images, handed to HoppingJoypad as
		// GameObjects.
		joypad.joystick = Ui("Joystick", canvas, typeof(Image));
		joypad.joystick_back = Ui("JoystickBack", canvas, typeof(Image));

		// the heroine
		var kohane = Obj("Kohane", null, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(KohaneVoiceManager), typeof(KohaneModelSwitcher), typeof(PlayerControl));
		kohane.tag = "Player";
		// This mass applies whenever the play code pushes the heroine with forces.
		kohane.GetComponent<Rigidbody>().mass = 22f;
		var box = kohane.GetComponent<BoxCollider>();
		box.size = new Vector3(0.5f, 1.4f, 0.5f);
		// With height 1.4 and center 0.7, the box spans local y from 0 to 1.4, so the collider's
		// bottom sits at the heroine's pivot.
		box.center = new Vector3(0f, 0.7f, 0f);
		var voice = kohane.GetComponent<KohaneVoiceManager>();
		// One fall voice, so any pick from this array gets that clip.
		voice.voiceForcedlyFall = new[] { Clip("voice_fall") };
		Obj("SE", kohane.transform, typeof(AudioSource), typeof(KohaneSeSpeaker));
		Obj("HopControl", kohane.transform, typeof(Animator), typeof(HopControl));
		var effects = Obj("Effects", kohane.transform, typeof(KohaneEffectController));
		foreach (var ef in new[] { "ef_speed_up_01", "ef_jump_up_01", "ef_Time_up_01", "ef_speed_down_01", "ef_Jump_down_01", "ef_Time_down_01", "ef_float_par_01", "ef_Fastfwd_01", "ef_invincible_par_01" })
			Obj(ef, effects.transform, typeof(ParticleSystem));
		// The double-arrow animator lives on the canvas but is driven through the effect
		// controller's private field.
		Set(effects.GetComponent<KohaneEffectController>(), "doubleArrowScreenEffect", Add<Animator>("DoubleArrowScreen", canvas));
		var player = kohane.GetComponent<PlayerControl>();
		// Eleven clips, bgm_0 to bgm_10, indexed by the play code.
		player.audioClip = Many(11, i => Clip("bgm_" + i));
		// This gets the GameMain object, which also carries SceneHopping and the other
		// controllers, not a separate object.
		player.SceneHopping = main;
		player.continueVoice = Obj("ContinueVoice", kohane.transform, typeof(AudioSource));
		player.jumpText = Ui("JumpText", canvas, typeof(Text));
		player.speedText = Ui("SpeedText", canvas, typeof(Text));
		// PlayingUi is created first, and the Animator it uses is added to the same object on the
		// next line.
		player.playingUi = Add<PlayingUi>("PlayingUi", canvas);
		player.playingUi.gameObject.AddComponent<Animator>();
		Set(player, "effect", effects.GetComponent<KohaneEffectController>());

		// HUD
		var time = Ui("TimeValue", canvas, typeof(TimeValue)).GetComponent<TimeValue>();
		// Both time parts are nine-place digit displays under the TimeValue object.
		time.time_value_second = Number("TimeSecond", time.transform);
		time.time_value_third = Number("TimeThird", time.transform);
		// The player and the timer point at each other; player.timeValue is set further down,
		// after the time-add display is built.
		time.playerControl = player;
		time.timeAddDisplay = Ui("TimeAddDisplay", canvas, typeof(Animator), typeof(TimeAddDisplay)).GetComponent<TimeAddDisplay>();
		time.timeAddDisplay.number = Number("Number", time.timeAddDisplay.transform);
		time.timeAddDisplay.sign = Ui("Sign", time.timeAddDisplay.transform, typeof(Image)).GetComponent<Image>();
		// The plus and minus sprites are what the sign Image switches between.
		time.timeAddDisplay.signPlus = Art("sign_plus");
		time.timeAddDisplay.signMinus = Art("sign_minus");
		player.timeValue = time;
		var life = Ui("MyLife", canvas, typeof(MyLife)).GetComponent<MyLife>();
		// There is one life image per possible life, so the count follows MyLife.life_max.
		life.life_image = Many(MyLife.life_max, i => Ui("Life" + i, life.transform, typeof(Image)));
		// Score shares a GameObject with its nine-place PictureNumber; CoinDisplay, two lines
		// down, follows the same pattern.
		var score = Number("Score", canvas).gameObject.AddComponent<Score>();
		var coins = Number("CoinDisplay", canvas).gameObject.AddComponent<CoinDisplay>();
		// score and coinDisplay are non-public in PlayerControl, so they are set through
		// reflection.
		Set(player, "score", score);
		Set(player, "coinDisplay", coins);
		// The combo counter gets an Animator and ChainingComboCount on the same object as its
		// digits.
		var combo = Number("ChainingComboCount", canvas).gameObject;
		combo.AddComponent<Animator>();
		combo.AddComponent<ChainingComboCount>();
		var maxCombo = Ui("MaxComboCount", canvas, typeof(Animator));
		// The three-place max-combo digits go onto the existing MaxComboCount object, not onto a
		// new child.
		Digits<PictureNumberMaxCombo>(maxCombo, 3);
		maxCombo.AddComponent<MaxComboCount>();
		var positionBar = Ui("PositionBar", canvas, typeof(PositionBar)).GetComponent<PositionBar>();
		// The position bar's number and player symbol are children that no field is given here.
		Number("PictureNumber", positionBar.transform);
		Ui("PlayerSymbol", positionBar.transform, typeof(Image));

		// the intro banner
		var open = Ui("StageOpenDialog", canvas, typeof(StageOpenDialog)).GetComponent<StageOpenDialog>();
		// Each banner piece is a child of the dialog, so it moves and shows with it.
		open.stageText00 = Ui("StageText00", open.transform, typeof(Image));
		open.stageText01 = Ui("StageText01", open.transform, typeof(Image));
		open.stageTextBg = Ui("StageTextBg", open.transform, typeof(Animator));
		open.stageText = Ui("StageText", open.transform, typeof(Animator));
		open.stageTextNum = Ui("StageTextNum", open.transform, typeof(Animator));
		// Five voice clips, stage_open_voice_0 to stage_open_voice_4.
		open.starHoptVoice = Many(5, i => Clip("stage_open_voice_" + i));
		Obj("StageOpenVoice", open.transform, typeof(AudioSource));
		Obj("StageOpenVoiceRes", open.transform, typeof(AudioSource));

		// dialogs
		var goal = GoalDialog(canvas, player);
		// Three components share the game-over object, which gets its own AudioSource for the
		// voices set below.
		var gameOver = Ui("GameOverDialog", canvas, typeof(AudioSource), typeof(Animator), typeof(GameOverDialog)).GetComponent<GameOverDialog>();
		Set(gameOver, "buttonVungle", Ui("ButtonVungle", gameOver.transform, typeof(Button)));
		foreach (var v in new[] { "voiceGameOverKohaneSorry", "voiceGameOverByTimeUp", "voiceGameOverByFall", "voiceGameOverBySkullPanel" })
			Set(gameOver, v, Clip(v));
		// The dialog's private kohane field gets the PlayerControl itself.
		Set(gameOver, "kohane", player);
		gameOver.gameOverDialogTelop = Ui("GameOverDialogTelop", gameOver.transform, typeof(Animator));
		var pause = Ui("PauseDialog", canvas, typeof(PauseDialog)).GetComponent<PauseDialog>();
		// The pause dialog starts at this anchored offset on the canvas.
		pause.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 1136f);
		Obj("VungleCommon", null, typeof(VungleCommon));

		// scene controller
		var hopping = main.GetComponent<SceneHopping>();
		// SceneHopping holds the pause dialog component, while GameMain is given no pause link
		// here.
		hopping.pauseDialog = pause;
		hopping.skyBg = Obj("SkyBg", null, typeof(MeshRenderer));
		// Three sky textures, sky_0 to sky_2, for the one SkyBg renderer.
		hopping.skyBgTexture = Many(3, i => new Texture { name = "sky_" + i });
		Set(hopping, "shareButton", Ui("ShareButton", canvas, typeof(Button)));
		// SceneHopping gets the game-over GameObject, while GameMain gets the component, two
		// blocks below.
		Set(hopping, "gameoverDialog", gameOver.gameObject);
		Set(hopping, "pauseButton", Ui("PauseButton", canvas, typeof(Button)));
		hopping.NoEnoughCoinInfo = Ui("NoEnoughCoinInfo", canvas, typeof(Image));

		// the course: the loader places the panels from the map data
		var root = Obj("StagePanelRoot", null, typeof(StagePanelRoot)).GetComponent<StagePanelRoot>();
		root.transform.position = new Vector3(0f, 1.5f, 0f);	// the standing height the play code assumes
		// The loader places copies of these prefabs and finds them in this array.
		Set(root, "panelPrefabs", PanelPrefabs());

		// GameMain's links to the goal, game-over, stick and bar objects built above; the private
		// ones go through Set.
		gameMain.goalDialog = goal;
		gameMain.gameover_board = gameOver;
		gameMain.joystick = joypad;
		gameMain.positionBar = positionBar;
		gameMain.audioClipBgm = Clip("bgm_gameover");
		Set(gameMain, "playerControl", player);
		Set(gameMain, "timeValue", time);
		Set(gameMain, "life", life);
		Set(gameMain, "coinDisplay", coins);
		Set(gameMain, "reachStartLineMessage", Add<Animator>("ReachStartLineMessage", canvas));
		// The field name is StagePanelRoot, in that case, which Set must match exactly.
		Set(gameMain, "StagePanelRoot", root);
		// the stage-30 beam course: 14, 20, 7, 68 and 60 beams, each group over its stretch of mapData30
		var beams = new[] { 14, 20, 7, 68, 60 };
		var rootZ = new[] { -70f, -40f, -30f, -45f, 0f };	// puts each group's run inside the z band in which GameMain moves it
		// Field names are built from b+1, so GameMain must declare Beam1Obj..Beam5Obj and
		// Beam1..Beam5, or Set throws.
		for (int b = 0; b < beams.Length; b++)
		{
			var beamRoot = Obj("Beam" + (b + 1), null);
			// Each group root moves its whole group along z by the offset in rootZ.
			beamRoot.transform.position = new Vector3(0f, 0f, rootZ[b]);
			Set(gameMain, "Beam" + (b + 1) + "Obj", beamRoot);
			// group is a per-iteration copy for the lambda. Many runs the lambda at once, inside
			// this same iteration.
			int group = b;
			// For example, b=3 builds 68 beams under Beam4, with i running from 0 to 67.
			Set(gameMain, "Beam" + (b + 1), Many(beams[b], i => Beam(beamRoot.transform, group, i)));
		}
	}

	/// <summary>
	/// Beam i of group g (0-4) at the start position that GameMain sends it back to: dokuro and floor beams
	/// take turns in the columns beside the main lane, below the panels where only a beam panel's trigger reaches.
	/// Beams that run toward -z start at the front of their group's range, those toward +z at its back;
	/// the beams that GameMain leaves standing wait beside the course.
	/// </summary>
	static GameObject Beam(Transform root, int g, int i)
	{
		var beam = Obj("Beam", root, typeof(Rigidbody), typeof(BoxCollider), typeof(PanelBeamMove));
		// Even indices are skull beams and odd ones are floor beams, so i=0 is BeamDokuro and i=1
		// is BeamFloor.
		beam.tag = i % 2 == 0 ? "BeamDokuro" : "BeamFloor";
		// Kinematic bodies are not moved by gravity or collisions, only by script; the trigger
		// still reports overlaps.
		beam.GetComponent<Rigidbody>().isKinematic = true;
		var box = beam.GetComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1f, 0.5f, 0.5f);
		// Only groups 1 and 3 have beams running toward +z: the odd beams of group 1, and indices
		// 9-16, 26-33 and 44-50 of group 3, which is 23 beams.
		bool forward = (g == 1 && i % 2 == 1) || (g == 3 && ((i >= 9 && i < 17) || (i >= 26 && i < 34) || (i >= 44 && i < 51)));
		// The standing beams are indices 51-67 of group 3 (17 beams) and 30-34 of group 4 (5
		// beams).
		bool standing = (g == 3 && i >= 51) || (g == 4 && i >= 30 && i < 35);
		// Integer division gives steps of 1.5 that repeat every twelve beams. i=0..2 gives 0, 3..5
		// gives 1.5, 6..8 gives 3, 9..11 gives 4.5, and 12 starts again at 0.
		float stagger = 1.5f * (i / 3 % 4);
		// The first array is read only when forward is true, which happens only for g 1 and 3. For
		// example, g=3, i=10 gives z=-132-4.5=-136.5, and g=0, i=4 gives -310.5+1.5=-309.
		float z = forward ? new[] { 0f, -247.5f, 0f, -132f }[g] - stagger : new[] { -310.5f, -234f, -180f, -105f, -8f }[g] + stagger;
		// This replaces the staggered z, so all five beams share one z.
		if (g == 4 && i >= 25 && i < 30) z = -40f;	// the sideways beams
		// In group 0, beams 0-6 go right and the rest go left. Other groups alternate in pairs:
		// i=0,1 at +1.5, i=2,3 at -1.5, i=4,5 at +1.5.
		float x = g == 0 ? (i < 7 ? 1.5f : -1.5f) : (i / 2 % 2 == 0 ? 1.5f : -1.5f);	// the right and left columns
		// A standing beam ignores its column and sits at x 4.5. All beams sit at local y 0, under
		// roots at y 0.
		beam.transform.localPosition = new Vector3(standing ? 4.5f : x, 0f, z);
		return beam;
	}

	/// <summary>
	/// Builds the goal dialog: score and time displays, rank sprites, sounds and the score board
	/// with its stage-number digits. It returns the component, which PlayingGame hands to GameMain.
	/// </summary>
	static GoalDialog GoalDialog(Transform canvas, PlayerControl player)
	{
		var goal = Ui("GoalDialog", canvas, typeof(Animator), typeof(AudioSource), typeof(GoalDialog)).GetComponent<GoalDialog>();
		var t = goal.transform;
		// kohane links the dialog back to the heroine's PlayerControl.
		goal.kohane = player;
		// Each of these eight displays is a nine-place digit number under the dialog.
		goal.lifeDisplay = Number("Life", t);
		goal.timeSecondDisplay = Number("TimeSecond", t);
		goal.timeThirdDisplay = Number("TimeThird", t);
		goal.comboDisplay = Number("Combo", t);
		goal.lifeScoreDisplay = Number("LifeScore", t);
		goal.timeScoreDisplay = Number("TimeScore", t);
		goal.comboScoreDisplay = Number("ComboScore", t);
		goal.totalScoreDisplay = Number("TotalScore", t);
		goal.rankDisplay = Ui("Rank", t, typeof(Image)).GetComponent<Image>();
		// Five rank sprites, S to D, each in its own field.
		goal.rankIconS = Art("rank_s"); goal.rankIconA = Art("rank_a"); goal.rankIconB = Art("rank_b");
		goal.rankIconC = Art("rank_c"); goal.rankIconD = Art("rank_d");
		goal.nextStageButton = Ui("NextStageButton", t, typeof(Button));
		// The next-stage button starts hidden.
		goal.nextStageButton.SetActive(false);
		goal.line = Ui("Line", t, typeof(Image));
		goal.goalKira = Ui("GoalKira", t, typeof(Image));
		goal.goalText = Ui("GoalText", t, typeof(Animator));
		goal.goalCircle = Ui("GoalCircle", t, typeof(Animator));
		foreach (var se in new[] { "sePlayerShowScore", "sePlayerShowRank", "sePlayerShowRankS", "voicePlayerShowRankS", "sceneBgm" })
			Set(goal, se, Add<AudioSource>(se, t));
		var badge = Add<Animator>("NewRecordBadge", t);
		// The new-record badge starts hidden.
		badge.gameObject.SetActive(false);
		Set(goal, "newRecordBadge", badge);
		// GoalCall and the score-board parts below are children that no field is given here.
		Ui("GoalCall", t, typeof(Image));
		var board = Ui("GoalScoreBoard", t).transform;
		// The inner call makes Life under the board, and LifePoint is created under that Life.
		Ui("LifePoint", Ui("Life", board).transform, typeof(Image), typeof(SpriteFader));
		var timeBoard = Ui("Time", board).transform;
		Ui("PointSecond", timeBoard, typeof(Image), typeof(SpriteFader));
		Ui("PointThird", timeBoard, typeof(Image), typeof(SpriteFader));
		Ui("ComboPoint", Ui("Combo", board).transform, typeof(Image), typeof(SpriteFader));
		// The stage-number board has a one-digit group and a two-digit group; D1 holds the ones
		// digit and D10 the tens.
		var number = Ui("StageNumberBoard", board, typeof(SpriteFader), typeof(GoalStageNumberBoard)).GetComponent<GoalStageNumberBoard>();
		var one = Ui("OneDigits", number.transform);
		var two = Ui("TwoDigits", number.transform);
		Set(number, "oneDigits", one);
		Set(number, "twoDigits", two);
		Set(number, "oneDigitsD1", Ui("D1", one.transform, typeof(Image)).GetComponent<Image>());
		Set(number, "twoDigitsD1", Ui("D1", two.transform, typeof(Image)).GetComponent<Image>());
		Set(number, "twoDigitsD10", Ui("D10", two.transform, typeof(Image)).GetComponent<Image>());
		// These are the same ten digit sprites that every PictureNumber uses.
		Set(number, "numberSprites", digitArt);
		return goal;
	}

	/// <summary>The panel prefabs, each named after its class; "Panel" tag, the goal "Goal" with its "Finish" area.</summary>
	static GameObject[] PanelPrefabs()
	{
		// One pop-up coin prefab is shared by the coin and platinum-coin panels in the loop below.
		var popUpCoin = Prefab(Obj("PopUpCoin", null, typeof(Animator)));
		// blank is kept in a variable because it is both a list entry and the panel that ice and
		// pitfall leave behind.
		var blank = Panel<PanelBlank>();
		// The order matters: index 1 must stay PanelFloor and PanelFlower must stay last, because
		// the lines below read them by position.
		var list = new[] {
			Panel<PanelStart>(), Panel<PanelFloor>(), Panel<PanelCoin>(), Panel<PanelPlatinumCoin>(), Panel<PanelTimeUp>(),
			Panel<PanelTimeDown>(), Panel<PanelJumpUp>(), Panel<PanelJumpDown>(), Panel<PanelSpeedUp>(), Panel<PanelSpeedDown>(),
			Panel<PanelLife>(), Panel<PanelLevelUp>(), Panel<PanelArrowUp>(), Panel<PanelArrowDown>(), Panel<PanelArrowLeft>(),
			Panel<PanelArrowRight>(), Panel<PanelArrowRandom>(), Panel<PanelDoubleArrowUp>(), Panel<PanelDoubleArrowDown>(),
			Panel<PanelDoubleArrowLeft>(), Panel<PanelDoubleArrowRight>(), Panel<PanelNoDamage>(), Panel<PanelDokuro>(),
			Panel<PanelBroom>(), Panel<PanelReturn>(), Panel<PanelIce>(), Panel<PanelPitfall>(), Panel<PanelGoal>(), blank,
			Panel<PanelLeftMove>(), Panel<PanelFloorMove>(), Panel<PanelFloorMove2>(), BeamPanel(), Panel<PanelFlower>(),
		};
		// a ridden special panel blooms into a flower, and the flower into a plain floor
		var flower = list.Last();
		// Once the flower blooms it gives way to list[1], the plain floor panel.
		Set(flower.GetComponent<PanelFlower>(), "panelOfAfterFlowering", list[1].GetComponent<Panel>());
		foreach (var p in list)
		{
			// GetComponentsInChildren also reaches the beam panel's two face panels and the flower
			// itself, so every Panel gets the one-flower array.
			foreach (var panel in p.GetComponentsInChildren<Panel>())
				Set(panel, "prefabFlowerPanels", new[] { flower });
			var coin = p.GetComponent<PanelCoin>();
			// Only prefabs that carry a PanelCoin or PanelPlatinumCoin get the pop-up coin; every
			// other prefab returns null here.
			if (coin != null) coin.prefabPopUpCoin = popUpCoin;
			var platinum = p.GetComponent<PanelPlatinumCoin>();
			if (platinum != null) platinum.prefabPopUpCoin = popUpCoin;
		}
		// Single throws unless exactly one prefab has this name; names come from typeof(T).Name in
		// Panel<T>.
		var ice = list.Single(p => p.name == "PanelIce").GetComponent<PanelIce>();
		// The ice break model is its own prefab, with an animated child named Model.
		ice.modelIceBreak = Prefab(Obj("IceBreak", null)); Obj("Model", ice.modelIceBreak.transform, typeof(Animator));
		ice.prefabPanelBlank = blank;
		var pit = list.Single(p => p.name == "PanelPitfall").GetComponent<PanelPitfall>();
		pit.modelPitfallOpen = Prefab(Obj("PitfallOpen", null)); Obj("Model", pit.modelPitfallOpen.transform, typeof(Animator));
		pit.prefabPanelBlank = blank;
		// closedPitfall is a child of the pitfall prefab, unlike the open model, which is a
		// separate prefab.
		pit.closedPitfall = Obj("Closed", pit.transform);
		Set(pit, "sePlayer", Obj("SePlayer", pit.transform, typeof(AudioSource)));
		var goal = list.Single(p => p.name == "PanelGoal");
		// The goal panel's tag changes from Panel to Goal.
		goal.tag = "Goal";
		var finish = Obj("Finish", goal.transform, typeof(BoxCollider));
		finish.tag = "Finish";
		finish.GetComponent<BoxCollider>().isTrigger = true;
		finish.transform.localPosition = new Vector3(0f, 5f, 0f);	// the air over the goal
		// A default 1-unit box, moved up 5 and scaled 10 tall, spans local y 0 to 10 above the
		// goal.
		finish.transform.localScale = new Vector3(0.9f, 10f, 0.9f);
		var startLine = Obj("StartLine", null, typeof(BoxCollider), typeof(StartLine));
		startLine.GetComponent<BoxCollider>().isTrigger = true;
		// The start line is a thin 20-by-20 trigger wall. It has no Panel tag and is not in list.
		startLine.transform.localScale = new Vector3(20f, 20f, 0.2f);
		// The result holds the 34 panel prefabs with the start line appended last, 35 in all.
		return list.Concat(new[] { Prefab(startLine) }).ToArray();
	}

	static GameObject Panel<T>() where T : Panel
	{
		// The prefab is named after its class, which the Single lookups in PanelPrefabs depend on.
		var go = Obj(typeof(T).Name, null, typeof(BoxCollider), typeof(T));
		go.tag = "Panel";
		go.GetComponent<BoxCollider>().isTrigger = true;
		// Every panel gets a 1.5 by 1.5 footprint in x and z, with a y scale of 1.
		go.transform.localScale = new Vector3(1.5f, 1f, 1.5f);
		return Prefab(go);
	}

	/// <summary>
	/// PanelBeam with its two faces, the skull (PanelBeamDokuro) and the floor; its own trigger reaches
	/// down to the beams that run below the panels, which the faces' triggers do not.
	/// </summary>
	static GameObject BeamPanel()
	{
		var beamPanel = Panel<PanelBeam>();
		// The beam panel's own trigger is shifted 1.5 down in local units, leaving the faces'
		// triggers at the default centre.
		beamPanel.GetComponent<BoxCollider>().center = new Vector3(0f, -1.5f, 0f);
		foreach (var face in new[] { "PanelBeamSkull", "PanelBeamFloor" })
		{
			// The skull face gets PanelBeamDokuro and the floor face gets a plain PanelFloor, both
			// under the beam panel.
			var go = Obj(face, beamPanel.transform, typeof(BoxCollider), face == "PanelBeamSkull" ? typeof(PanelBeamDokuro) : typeof(PanelFloor));
			go.tag = "Panel";
			go.GetComponent<BoxCollider>().isTrigger = true;
		}
		return beamPanel;
	}

	/// <summary>
	/// Every prefab built in this file passes through this one call.
	/// </summary>
	static GameObject Prefab(GameObject go) { return Engine.MakePrefab(go); }

	// builds SceneWorld (the world map: stage symbols, stage dialog, rank thresholds, carried items, scroll).
	static void World()
	{
		// All of the world map's UI hangs under this canvas.
		var canvas = Ui("Canvas", null, typeof(Canvas)).transform;

		// the map's scroll view and the background view that follows it
		var bg = Ui("BgScrollView", canvas, typeof(ScrollRect)).GetComponent<ScrollRect>();
		// WorldScroll sits on the map's ScrollRect and is given the background view to move.
		var scroll = Ui("ScrollView", canvas, typeof(ScrollRect), typeof(WorldScroll));
		Set(scroll.GetComponent<WorldScroll>(), "bg", bg);
		// Every change of the map's scroll position calls OnScrollValueChanged.
		scroll.GetComponent<ScrollRect>().onValueChanged.AddListener(scroll.GetComponent<WorldScroll>().OnScrollValueChanged);

		var world = Obj("SceneWorld", null, typeof(SceneWorld));
		// SceneWorld reaches the map's ScrollRect through its private scroll field.
		Set(world.GetComponent<SceneWorld>(), "scroll", scroll.GetComponent<ScrollRect>());

		// the stage dialog and its rank-threshold panel
		var dlg = Ui("StageSelectDialog", canvas, typeof(Animator), typeof(AudioSource), typeof(StageSelectDialog));
		// Most of this dialog's fields are non-public, so they go through Set.
		var d = dlg.GetComponent<StageSelectDialog>();
		var dt = dlg.transform;
		// The stage number and each part of the best time get two places; the best score gets six.
		Set(d, "numberLabel", Digits<PictureNumber>("StageNumber", dt, 2));
		Set(d, "bestScore", Digits<PictureNumber>("BestScore", dt, 6));
		Set(d, "bestTimeMin", Digits<PictureNumber>("BestTimeMin", dt, 2));
		Set(d, "bestTimeSecond", Digits<PictureNumber>("BestTimeSecond", dt, 2));
		Set(d, "bestTimeThird", Digits<PictureNumber>("BestTimeThird", dt, 2));
		// The four carried-item counts use ItemPictureNumber, with two places each.
		Set(d, "itemTDrink", Digits<ItemPictureNumber>("ItemTDrink", dt, 2));
		Set(d, "itemUpTimer", Digits<ItemPictureNumber>("ItemUpTimer", dt, 2));
		Set(d, "itemStand", Digits<ItemPictureNumber>("ItemStand", dt, 2));
		Set(d, "itemCoinWorld", Digits<ItemPictureNumber>("ItemCoinWorld", dt, 2));
		Set(d, "clearRankIcon", Ui("ClearRankIcon", dt, typeof(Image)).GetComponent<Image>());
		// rankSprites index 0 to 4 holds S, A, B, C, D in that order.
		Set(d, "rankSprites", Many(5, i => Art("rank_" + "SABCD"[i])));
		Set(d, "voiceEnter", Many(3, i => Clip("voice_enter_" + i)));
		// There is one thumbnail Image in the array.
		Set(d, "thumbnails", new[] { Ui("Thumbnail", dt, typeof(Image)).GetComponent<Image>() });
		d.window = Ui("Window", dt);
		d.costumeKind = Ui("CostumeKind", dt, typeof(Image));
		d.costumeName = Ui("CostumeName", dt, typeof(Image));
		d.alreadyGetCostume = Ui("AlreadyGetCostume", dt);
		d.worldName = Ui("WorldName", dt, typeof(Image));
		d.worldNameSprite = Many(3, i => Art("world_name_" + i));
		d.stage30Thumnail = Ui("Stage30Thumbnail", dt);
		d.sceneWorldObject = world;
		// Loading hangs from the canvas, not the dialog, so closing the dialog leaves it alone.
		d.loading = Ui("Loading", canvas);
		// The three area BGM players are root objects outside the canvas.
		d.grass = Obj("BgmGrass", null, typeof(AudioSource));
		d.desert = Obj("BgmDesert", null, typeof(AudioSource));
		d.volcano = Obj("BgmVolcano", null, typeof(AudioSource));
		var close = Ui("CloseButton", dt, typeof(Button));

		var rp = Ui("RankProvision", dt, typeof(Animator), typeof(StageSelectDialogRankProvision));
		var r = rp.GetComponent<StageSelectDialogRankProvision>();
		// Five six-place threshold numbers, scoreS to scoreD.
		foreach (var k in "SABCD") Set(r, "score" + k, Digits<PictureNumber>("Score" + k, rp.transform, 6));
		// The rank panel is handed the dialog's own close button.
		Set(r, "baseDialogCloseButton", close);
		Set(d, "rankProvision", r);

		// carried-item choice
		var items = Ui("WorldItemSelect", dt, typeof(WorldItemSelect));
		var w = items.GetComponent<WorldItemSelect>();
		// Four check marks, all hidden at first.
		w.checkObj = Many(4, i => { var c = Ui("Check" + i, items.transform); c.SetActive(false); return c; });
		w.worldItemBlackBeltObj = Many(4, i => Ui("BlackBelt" + i, items.transform));
		w.itemInfoObj = Ui("ItemInfo", items.transform, typeof(Image));
		// Five info sprites, item_info_0 to item_info_4.
		w.itemInfoSprite = Many(5, i => Art("item_info_" + i));

		// the 30 stage symbols on the map, locked as the scene sets them
		var icons = Many(5, i => Art("clear_rank_" + "SABCD"[i]));
		// Stages run from 1 to 30, so each symbol's number matches its name.
		for (int n = 1; n <= 30; n++)
		{
			// The symbols are children of the scroll view, so they move when the map scrolls.
			var s = Ui("Stage" + n, scroll.transform, typeof(StageSymbol));
			// Every stage button starts non-interactable.
			Ui("Button", s.transform, typeof(Button)).GetComponent<Button>().interactable = false;
			Ui("Locker", s.transform);
			Ui("ClearRank", s.transform, typeof(Image));
			var sym = s.GetComponent<StageSymbol>();
			sym.number = n;
			// All 30 symbols share the same five rank icons.
			sym.rankIconS = icons[0]; sym.rankIconA = icons[1]; sym.rankIconB = icons[2]; sym.rankIconC = icons[3]; sym.rankIconD = icons[4];
			// Every symbol opens the one shared StageSelectDialog.
			Set(sym, "stageSelectDialog", d);
		}
	}

	// builds SceneTreasureBox (the prize after the goal, TreasureButton) and SceneKohaneBox (the dress box, KohaneBox).
	static void SceneTreasureBox()
	{
		// This canvas has only a RectTransform, with no Canvas component.
		var canvas = Ui("Canvas", null).transform;
		var box = Ui("TreasureBox", canvas, typeof(TreasureButton)).GetComponent<TreasureButton>();
		box.boxImage = Ui("Box", canvas, typeof(Image)).GetComponent<Image>();
		// Three box sprites, five preview sprites and four prize sprites, each named with its
		// index.
		box.boxSprites = Many(3, i => Art("takarabako_" + i));
		box.yokokuImage = Ui("Yokoku", canvas, typeof(Image)).GetComponent<Image>();
		box.yokokuSprites = Many(5, i => Art("yokoku_" + i));
		box.prizeImage = Ui("Prize", canvas, typeof(Image)).GetComponent<Image>();
		box.expendItemSprites = Many(4, i => Art("expend_item_" + i));
		// The coin count is a nine-place digit number.
		box.coinNumber = Number("CoinNumber", canvas);
	}

	static void SceneKohaneBox()
	{
		var canvas = Ui("Canvas", null).transform;
		var k = Ui("KohaneBox", canvas, typeof(KohaneBox)).GetComponent<KohaneBox>();
		// Only this first page stays active; the next lines hide the rest.
		k.boxBg01_10 = Ui("BoxBg01_10", canvas);
		// the box opens on page 1-10; the other pages and the debug page wait hidden
		k.boxBg11_20 = Ui("BoxBg11_20", canvas);
		k.boxBg21_30 = Ui("BoxBg21_30", canvas);
		k.boxOption = Ui("BoxOption", canvas);
		// This hides pages 11-20 and 21-30 and the option page.
		foreach (var page in new[] { k.boxBg11_20, k.boxBg21_30, k.boxOption }) page.SetActive(false);
		// one card per stage, index = stage 1..30 (index 0 unused)
		GameObject Card(int stage, string part, params System.Type[] types) { return Ui(part + stage, canvas, types); }
		// This makes 31 entries, ItemLock0 to ItemLock30, so that a stage number can be used as
		// the index.
		Set(k, "stageItemLock", Many(31, i => Card(i, "ItemLock")));
		k.getItemImage = Many(31, i => Card(i, "ItemImage", typeof(Image)));
		k.itemName = Many(31, i => Card(i, "ItemName", typeof(Image)));
		k.itemRank = Many(31, i => Card(i, "ItemRank", typeof(Image)));
		// a NEW badge is hidden until a card is first seen
		k.showNew = Many(31, i => { var badge = Card(i, "New"); badge.SetActive(false); return badge; });
		// Each stage has three name sprites, one per variant field.
		k.itemNameSprite01 = Many(31, i => Art("item_name_" + i + "_01"));
		k.itemNameSprite02 = Many(31, i => Art("item_name_" + i + "_02"));
		k.itemNameSprite03 = Many(31, i => Art("item_name_" + i + "_03"));
		// The rank sprites are numbered from 1: item_rank_1 to item_rank_3.
		k.itemRankSprite = Many(3, i => Art("item_rank_" + (i + 1)));
		k.closeDress01 = Ui("CloseDress01", canvas);
		k.closeDress02 = Ui("CloseDress02", canvas);
		k.closeDress03 = Ui("CloseDress03", canvas);
		k.openDressButton01 = Ui("OpenDressButton01", canvas);
		k.openDressButton02 = Ui("OpenDressButton02", canvas);
		k.openDressButton03 = Ui("OpenDressButton03", canvas);
		k.costumeOpenParticle = Obj("CostumeOpenParticle", null, typeof(ParticleSystem));
		k.costumeOpenVoiceObj = Obj("CostumeOpenVoice", null, typeof(AudioSource));
		k.costumeOpenVoice01 = Clip("costume_open_voice_01");
		k.costumeOpenVoice02 = Clip("costume_open_voice_02");
	}

	// builds SceneKohaneRoom (Kohane's room: dressing by drag and drop, view mode, camera, share).
	static void Room()
	{
		// The BGM player is not given to any field.
		Obj("BgmPlayer", null, typeof(AudioSource));
		// This one voice source is shared by KohaneRoom, TouchCostumeButton and ChangePause.
		var voice = Obj("Voice", null, typeof(AudioSource));
		var camera = Obj("Main Camera", null, typeof(Camera));
		camera.transform.position = new Vector3(0f, 1f, 1.5f);
		// A yaw of 180 points the camera toward -z, back at the heroine at the origin, and a pitch
		// of 7 tilts it slightly down.
		camera.transform.eulerAngles = new Vector3(7f, 180f, 0f);

		// the heroine: CostumeChenge puts the saved costume's model under it as "Model"
		var heroine = Obj("Kohane", null, typeof(CostumeChenge));
		// CostumeChenge gets the controller that the costume model's Animator uses.
		heroine.GetComponent<CostumeChenge>().kohaneAnimator = new RuntimeAnimatorController { name = "KohaneRoomController" };

		// the props whose animators follow her
		GameObject Prop(string name) { return Obj(name, null, typeof(Animator)); }
		var canvas = Ui("Canvas", null, typeof(Canvas)).transform;
		GameObject Shown(string name, bool active) { var g = Ui(name, canvas); g.SetActive(active); return g; }

		var room = Obj("KohaneRoom", null, typeof(KohaneRoom)).GetComponent<KohaneRoom>();
		room.chairObject = Prop("Chair");
		room.bookObject = Prop("Book");
		room.mouseObject = Prop("Mouse");
		room.dollObject = Prop("Doll");
		room.panelObject = Ui("Panel", canvas, typeof(Animator));
		room.cameraObject = camera;
		room.openDecisionDialogObject = Shown("DecisionDialog", false);
		// There are 26 question marks under the panel, one per costume.
		room.hatenaObject = Many(26, i => Ui("Hatena" + i, room.panelObject.transform));
		room.hatenaObject[0].SetActive(false);	// costumes 0 and 1 are always owned
		// Costume 1's mark is hidden for the same reason given for costume 0 above.
		room.hatenaObject[1].SetActive(false);
		room.ViewCameraObject = Many(3, i => Shown("ViewCameraButton" + (i + 1), false));
		room.PauseModeNow = Shown("PauseModeNow", false);
		// Of these overlays, only ViewModeNow starts shown.
		room.ViewModeNow = Shown("ViewModeNow", true);
		room.ShareButton = Shown("ShareButton", false);
		// One object fills both the public ShareButton field and the private shareButton field.
		Set(room, "shareButton", room.ShareButton);
		room.sousaInfo = Shown("SousaInfo", false);
		room.crossbuttonImage = Shown("CrossButton", false);
		room.joystick_back = Shown("JoystickBack", false);
		// The joystick base sits at this screen position, with the knob as its child.
		room.joystick_back.transform.position = new Vector3(1000f, 120f, 0f);
		room.joystick = Ui("Joystick", room.joystick_back.transform);
		room.voice = voice;
		room.voiceAudioClip = Clip("voice_view");
		room.voiceAnimationAudioClip = Many(10, i => Clip("voice_animation_" + i));
		room.itemGetWindow = Shown("ItemGetWindow", false);

		// the costume list and its drop area (screen coordinates)
		var t = Ui("TouchCostumeButton", room.panelObject.transform, typeof(TouchCostumeButton)).GetComponent<TouchCostumeButton>();
		var list = Ui("CostumeList", t.transform, typeof(ScrollRect));
		t.CostumeRectTransform = list;
		// Each slot holds one costume icon; TouchObject[i] is the icon, and its parent is the
		// slot.
		t.TouchObject = Many(26, i =>
		{
			var slot = Ui("Slot" + i, list.transform);
			var icon = Ui("TouchCostume" + i, slot.transform);
			Ui("Icon", icon.transform, typeof(Image));
			// Each icon's comment starts hidden.
			Ui("Comment", icon.transform).SetActive(false);
			return icon;
		});
		// NowSelect goes into the slot, beside the icon, so it relies on TouchObject being built
		// first.
		t.nowSelectObject = Many(26, i => Ui("NowSelect" + i, t.TouchObject[i].transform.parent));
		GameObject Mark(string name, float x, float y) { var g = Ui(name, canvas); g.transform.position = new Vector3(x, y, 0f); return g; }
		// The four edges of the drop area: left at x 300, right at 800, up at y 600 and down at y
		// 100.
		t.RengLeft = Mark("RengLeft", 300f, 320f);
		t.RengRight = Mark("RengRight", 800f, 320f);
		t.RengUp = Mark("RengUp", 550f, 600f);
		t.RengDoun = Mark("RengDoun", 550f, 100f);

		// three stat badges: Powre[i] holds its number digit; the first badge also a second digit
		t.Powre = Many(3, i => Ui("Powre" + i, room.panelObject.transform, typeof(Animator), typeof(Image)));
		t.digit1_1 = Ui("Digit1", t.Powre[0].transform, typeof(Image));
		// The second digit of the first badge is not given to any field.
		Ui("Digit2", t.Powre[0].transform, typeof(Image));
		t.digits1_2 = Ui("Digit1", t.Powre[1].transform, typeof(Image));
		t.digits1_3 = Ui("Digit1", t.Powre[2].transform, typeof(Image));
		t.costumePowreSpeed = Art("powre_speed");
		t.costumePowreJump = Art("powre_jump");
		t.costumePowreTime = Art("powre_time");
		t.costumePowreLife = Art("powre_life");
		t.costumePowreNon = Art("powre_non");
		// Speed, jump and time have four number sprites each; life has three.
		t.costumePowreSpeedNum = Many(4, i => Art("powre_speed_" + i));
		t.costumePowreJumpNum = Many(4, i => Art("powre_jump_" + i));
		t.costumePowreTimeNum = Many(4, i => Art("powre_time_" + i));
		t.costumePowreLifeNum = Many(3, i => Art("powre_life_" + i));
		// These two arrays start as three empty slots each.
		t.costumePowreShowNameList = new Sprite[3];
		t.costumePowreShowNumList = new Sprite[3];
		t.transparencyPanel = Shown("TransparencyPanel", false);

		// the change effect; its clip's events call ChangePause
		t.circle = Prop("ChangeCircle");
		t.cylinder = Prop("ChangeCylinder");
		// ChangePause sits on the effect object, so the effect's animation events reach it.
		t.changeEff = Obj("ChangeEffect", null, typeof(Animator), typeof(ChangePause));
		t.seCostumeChenge = Obj("SeCostumeChange", null, typeof(AudioSource));
		t.voice = voice;
		t.voiceAudioClip = Many(3, i => Clip("voice_costume_" + i));
		var pause = t.changeEff.GetComponent<ChangePause>();
		pause.voice = voice;
		pause.voiceAudioClip = Many(3, i => Clip("voice_pause_" + i));
		// The change sound has its own source, separate from the costume sound.
		pause.changeSe = Obj("SeChange", null, typeof(AudioSource));
	}

	// builds SceneTitle (the scene SceneOption returns to) with the account dialogs that ServerConnectionDialogs reads and the version-up notice.
	static void SceneTitle()
	{
		// The title UI hangs under this canvas.
		var canvas = Ui("Canvas", null, typeof(Canvas)).transform;

		// This is built with Obj, so it has no RectTransform, and is parented to the canvas.
		var dialogs = Obj("ServerConnectionDialogs", canvas, typeof(ServerConnectionDialogs)).GetComponent<ServerConnectionDialogs>();
		// The user ID label and the logged-in window are also private fields, set by reflection.
		Set(dialogs, "userIdLabel", Ui("UserIdLabel", canvas, typeof(Text)).GetComponent<Text>());
		Set(dialogs, "topLoginedWindow", Ui("TopLoginedWindow", canvas));
		Set(dialogs, "dialogNetwork", AccountDialog("DialogNetwork", canvas));
		Set(dialogs, "dialogFailConnection", AccountDialog("DialogFailConnection", canvas));
		Set(dialogs, "dialogSuccessConnection", AccountDialog("DialogSuccessConnection", canvas));
		Set(dialogs, "dialogSuccessConnectionCommon", AccountDialog("DialogSuccessConnectionCommon", canvas));
		Set(dialogs, "dialogSuccessServerSave", AccountDialog("DialogSuccessServerSave", canvas));
		Set(dialogs, "dialogChooseSaveData", AccountDialog("DialogChooseSaveData", canvas));
		Set(dialogs, "dialogSetting", AccountDialog("DialogSetting", canvas));

		// the dialogs that the buttons hand to the handlers
		AccountDialog("DialogLogin", canvas, "MailForm", "PasswordForm");
		// Signup and password reset each get a single mail field.
		AccountDialog("DialogSignup", canvas, "MailForm");
		AccountDialog("DialogResetPassword", canvas, "MailForm");
		// The delete dialog has only its window, with no input fields.
		AccountDialog("DialogDeleteAccount", canvas);

		var notice = Ui("VersionUpNoticeDialog", canvas, typeof(VersionUpNoticeDialog)).transform;
		// The notice's PopupDialog is a child of the notice, not of the canvas.
		AccountDialog("PopupDialog", notice);
	}

	// A UiPopUpDialog with its "Window" and the input fields under it.
	static UiPopUpDialog AccountDialog(string name, Transform parent, params string[] forms)
	{
		// Each dialog is a UI object with a UiPopUpDialog.
		var dialog = Ui(name, parent, typeof(UiPopUpDialog)).GetComponent<UiPopUpDialog>();
		var window = Ui("Window", dialog.transform);
		// The dialog's private window field takes the window's RectTransform, not its GameObject.
		Set(dialog, "window", window.GetComponent<RectTransform>());
		// Each form name becomes an InputField child of the window, in the order given.
		foreach (var form in forms) Ui(form, window.transform, typeof(InputField));
		return dialog;
	}

	// builds the menu scenes SceneOption, SceneProfile, SceneCredit and SceneDebugRoomGroomParameter.
	/// <summary>The audio mixer asset that the options screen drives ("Bgm", "Se", "Voice").</summary>
	public static readonly AudioMixer Mixer = new AudioMixer { name = "MainMixer" };

	static void SceneOption()
	{
		var option = Add<SceneOption>("SceneOption", null);
		// The options scene gets the shared MainMixer through its private mixer field.
		Set(option, "mixer", Mixer);
		// The tutorial window starts hidden.
		var tutorial = Ui("TutorialWindow", null, typeof(TutorialWindow));
		tutorial.SetActive(false);
		Set(option, "tutorialWindow", tutorial.GetComponent<TutorialWindow>());

		var bgm = Add<AudioSource>("BgmPlayer", null);
		// The option BGM source holds its clip.
		bgm.clip = Clip("bgm_option");

		// Each volume slider calls its own handler on SceneOption with the new value.
		Ui("SliderVolumeBgm", null, typeof(Slider)).GetComponent<Slider>().onValueChanged.AddListener(option.OnVolumeChangeBgm);
		Ui("SliderVolumeSe", null, typeof(Slider)).GetComponent<Slider>().onValueChanged.AddListener(option.OnVolumeChangeSe);
		Ui("SliderVolumeVoice", null, typeof(Slider)).GetComponent<Slider>().onValueChanged.AddListener(option.OnVolumeChangeVoice);
	}

	static void SceneProfile()
	{
		var scene = Add<SceneProfile>("SceneProfile", null);
		// The black overlay's Image starts disabled.
		Ui("profile_black", null, typeof(Image), typeof(ProfileBlack)).GetComponent<Image>().enabled = false;
		// The exit button calls SceneProfile.Exit.
		Ui("ExitButton", null, typeof(Button)).GetComponent<Button>().onClick.AddListener(scene.Exit);

		var boards = Ui("Boards", null, typeof(ProfileBoardManager)).transform;
		// The touch blocker is an Image under the boards.
		Ui("TouchBlocker", boards, typeof(Image));
		foreach (var who in new[] { "kohane", "tobio", "hop" })
		{
			// Each character is a root object whose AudioSource holds its name voice.
			var character = Obj(who, null, typeof(Animator), typeof(AudioSource), typeof(ProfileCharacter));
			character.GetComponent<AudioSource>().clip = Clip("voice_name_" + who);

			// The board name capitalises the first letter, so kohane gives BoardKohane, tobio
			// gives BoardTobio and hop gives BoardHop.
			var board = Ui("Board" + char.ToUpper(who[0]) + who.Substring(1), boards, typeof(ProfileBoard)).GetComponent<ProfileBoard>();
			board.targetCharacter = character.GetComponent<ProfileCharacter>();
			Ui("Pict", board.transform, typeof(Image), typeof(Animator));
			var voice = Ui("SampleVoiceButton", board.transform, typeof(Button), typeof(Animator), typeof(AudioSource), typeof(ProfileSampleVoice));
			// Three sample voices for each character, for example voice_sample_kohane0 to
			// voice_sample_kohane2.
			voice.GetComponent<ProfileSampleVoice>().voices = Many(3, i => Clip("voice_sample_" + who + i));
		}
	}

	static void SceneCredit()
	{
		// SceneCredit handles the exit and link buttons.
		var credit = Add<SceneCredit>("SceneCredit", null);
		var dialog = Ui("OpenBrowserDialog", null, typeof(OpenBrowserDialog));
		var window = Ui("Window", dialog.transform);
		// The browser dialog's window starts hidden and is handed over through a private field.
		window.SetActive(false);
		Set(dialog.GetComponent<OpenBrowserDialog>(), "window", window);
		Ui("ExitButton", null, typeof(Button)).GetComponent<Button>().onClick.AddListener(credit.OnClickExitButton);
		// link buttons, each with the address that the inspector gives it
		foreach (var url in new[] { "https://example.com/credit/music", "https://example.com/credit/sound" })
			Ui("LinkButton", null, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => credit.OnClickLinkUrlButton(url));
	}

	static void SceneDebugRoomGroomParameter()
	{
		var screen = Add<SceneDebugGroomParameter>("SceneDebugGroomParameter", null);
		var root = screen.transform;
		// Each parameter array gets ten InputFields, named with the index 0 to 9.
		screen.jumpPowers = Many(10, i => Ui("JumpPower" + i, root, typeof(InputField)).GetComponent<InputField>());
		screen.moveSpeedLimits = Many(10, i => Ui("MoveSpeedLimit" + i, root, typeof(InputField)).GetComponent<InputField>());
		screen.acceleratingPower = Many(10, i => Ui("AcceleratingPower" + i, root, typeof(InputField)).GetComponent<InputField>());
		screen.panelSpeedLimit = Many(10, i => Ui("PanelSpeedLimit" + i, root, typeof(InputField)).GetComponent<InputField>());
		// Two joypad sensitivity fields.
		screen.joypadSensitives = Many(2, i => Ui("JoypadSensitive" + i, root, typeof(InputField)).GetComponent<InputField>());
		// The number of Info fields follows the length of SceneWarmUp.info.
		screen.infoNum = Many(SceneWarmUp.info.Length, i => Ui("Info" + i, root, typeof(InputField)).GetComponent<InputField>());
		// The no-damage time is a single InputField.
		screen.noDamageTime = Ui("NoDamageTime", root, typeof(InputField)).GetComponent<InputField>();
	}
}
