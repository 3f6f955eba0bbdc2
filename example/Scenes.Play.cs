// Host part: builds ScenePlayingGame, the stage play scene, with the panel prefabs that the stage loader places.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void PlayingGame()
	{
		var canvas = Ui("Canvas", null, typeof(Canvas)).transform;
		var camera = Obj("Main Camera", null, typeof(Camera));
		camera.tag = "MainCamera";
		Set(Obj("WithCamera", null, typeof(WithCamera)).GetComponent<WithCamera>(), "mainCamera", camera);

		// GameMain with the scene controller, the lottery, the stick and the music
		var main = Obj("GameMain", null, typeof(AudioSource), typeof(GameMain), typeof(SceneHopping), typeof(LottelyTreasure), typeof(HoppingJoypad));
		var gameMain = main.GetComponent<GameMain>();
		var joypad = main.GetComponent<HoppingJoypad>();
		joypad.joystick = Ui("Joystick", canvas, typeof(Image));
		joypad.joystick_back = Ui("JoystickBack", canvas, typeof(Image));

		// the heroine
		var kohane = Obj("Kohane", null, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(KohaneVoiceManager), typeof(KohaneModelSwitcher), typeof(PlayerControl));
		kohane.tag = "Player";
		kohane.GetComponent<Rigidbody>().mass = 22f;
		var box = kohane.GetComponent<BoxCollider>();
		box.size = new Vector3(0.5f, 1.4f, 0.5f);
		box.center = new Vector3(0f, 0.7f, 0f);
		var voice = kohane.GetComponent<KohaneVoiceManager>();
		voice.voiceForcedlyFall = new[] { Clip("voice_fall") };
		Obj("SE", kohane.transform, typeof(AudioSource), typeof(KohaneSeSpeaker));
		Obj("HopControl", kohane.transform, typeof(Animator), typeof(HopControl));
		var effects = Obj("Effects", kohane.transform, typeof(KohaneEffectController));
		foreach (var ef in new[] { "ef_speed_up_01", "ef_jump_up_01", "ef_Time_up_01", "ef_speed_down_01", "ef_Jump_down_01", "ef_Time_down_01", "ef_float_par_01", "ef_Fastfwd_01", "ef_invincible_par_01" })
			Obj(ef, effects.transform, typeof(ParticleSystem));
		Set(effects.GetComponent<KohaneEffectController>(), "doubleArrowScreenEffect", Add<Animator>("DoubleArrowScreen", canvas));
		var player = kohane.GetComponent<PlayerControl>();
		player.audioClip = Many(11, i => Clip("bgm_" + i));
		player.SceneHopping = main;
		player.continueVoice = Obj("ContinueVoice", kohane.transform, typeof(AudioSource));
		player.jumpText = Ui("JumpText", canvas, typeof(Text));
		player.speedText = Ui("SpeedText", canvas, typeof(Text));
		player.playingUi = Add<PlayingUi>("PlayingUi", canvas);
		player.playingUi.gameObject.AddComponent<Animator>();
		Set(player, "effect", effects.GetComponent<KohaneEffectController>());

		// HUD
		var time = Ui("TimeValue", canvas, typeof(TimeValue)).GetComponent<TimeValue>();
		time.time_value_second = Number("TimeSecond", time.transform);
		time.time_value_third = Number("TimeThird", time.transform);
		time.playerControl = player;
		time.timeAddDisplay = Ui("TimeAddDisplay", canvas, typeof(Animator), typeof(TimeAddDisplay)).GetComponent<TimeAddDisplay>();
		time.timeAddDisplay.number = Number("Number", time.timeAddDisplay.transform);
		time.timeAddDisplay.sign = Ui("Sign", time.timeAddDisplay.transform, typeof(Image)).GetComponent<Image>();
		time.timeAddDisplay.signPlus = Art("sign_plus");
		time.timeAddDisplay.signMinus = Art("sign_minus");
		player.timeValue = time;
		var life = Ui("MyLife", canvas, typeof(MyLife)).GetComponent<MyLife>();
		life.life_image = Many(MyLife.life_max, i => Ui("Life" + i, life.transform, typeof(Image)));
		var score = Number("Score", canvas).gameObject.AddComponent<Score>();
		var coins = Number("CoinDisplay", canvas).gameObject.AddComponent<CoinDisplay>();
		Set(player, "score", score);
		Set(player, "coinDisplay", coins);
		var combo = Number("ChainingComboCount", canvas).gameObject;
		combo.AddComponent<Animator>();
		combo.AddComponent<ChainingComboCount>();
		var maxCombo = Ui("MaxComboCount", canvas, typeof(Animator));
		Digits<PictureNumberMaxCombo>(maxCombo, 3);
		maxCombo.AddComponent<MaxComboCount>();
		var positionBar = Ui("PositionBar", canvas, typeof(PositionBar)).GetComponent<PositionBar>();
		Number("PictureNumber", positionBar.transform);
		Ui("PlayerSymbol", positionBar.transform, typeof(Image));

		// the intro banner
		var open = Ui("StageOpenDialog", canvas, typeof(StageOpenDialog)).GetComponent<StageOpenDialog>();
		open.stageText00 = Ui("StageText00", open.transform, typeof(Image));
		open.stageText01 = Ui("StageText01", open.transform, typeof(Image));
		open.stageTextBg = Ui("StageTextBg", open.transform, typeof(Animator));
		open.stageText = Ui("StageText", open.transform, typeof(Animator));
		open.stageTextNum = Ui("StageTextNum", open.transform, typeof(Animator));
		open.starHoptVoice = Many(5, i => Clip("stage_open_voice_" + i));
		Obj("StageOpenVoice", open.transform, typeof(AudioSource));
		Obj("StageOpenVoiceRes", open.transform, typeof(AudioSource));

		// dialogs
		var goal = GoalDialog(canvas, player);
		var gameOver = Ui("GameOverDialog", canvas, typeof(AudioSource), typeof(Animator), typeof(GameOverDialog)).GetComponent<GameOverDialog>();
		Set(gameOver, "buttonVungle", Ui("ButtonVungle", gameOver.transform, typeof(Button)));
		foreach (var v in new[] { "voiceGameOverKohaneSorry", "voiceGameOverByTimeUp", "voiceGameOverByFall", "voiceGameOverBySkullPanel" })
			Set(gameOver, v, Clip(v));
		Set(gameOver, "kohane", player);
		gameOver.gameOverDialogTelop = Ui("GameOverDialogTelop", gameOver.transform, typeof(Animator));
		var pause = Ui("PauseDialog", canvas, typeof(PauseDialog)).GetComponent<PauseDialog>();
		pause.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 1136f);
		Obj("VungleCommon", null, typeof(VungleCommon));

		// scene controller
		var hopping = main.GetComponent<SceneHopping>();
		hopping.pauseDialog = pause;
		hopping.skyBg = Obj("SkyBg", null, typeof(MeshRenderer));
		hopping.skyBgTexture = Many(3, i => new Texture { name = "sky_" + i });
		Set(hopping, "shareButton", Ui("ShareButton", canvas, typeof(Button)));
		Set(hopping, "gameoverDialog", gameOver.gameObject);
		Set(hopping, "pauseButton", Ui("PauseButton", canvas, typeof(Button)));
		hopping.NoEnoughCoinInfo = Ui("NoEnoughCoinInfo", canvas, typeof(Image));

		// the course: the loader places the panels from the map data
		var root = Obj("StagePanelRoot", null, typeof(StagePanelRoot)).GetComponent<StagePanelRoot>();
		root.transform.position = new Vector3(0f, 1.5f, 0f);	// the standing height the play code assumes
		Set(root, "panelPrefabs", PanelPrefabs());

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
		Set(gameMain, "StagePanelRoot", root);
		// the stage-30 beam course: 14, 20, 7, 68 and 60 beams
		var beams = new[] { 14, 20, 7, 68, 60 };
		for (int b = 0; b < beams.Length; b++)
		{
			var beamRoot = Obj("Beam" + (b + 1), null);
			Set(gameMain, "Beam" + (b + 1) + "Obj", beamRoot);
			Set(gameMain, "Beam" + (b + 1), Many(beams[b], i => Obj("Beam", beamRoot.transform)));
		}
	}

	static GoalDialog GoalDialog(Transform canvas, PlayerControl player)
	{
		var goal = Ui("GoalDialog", canvas, typeof(Animator), typeof(AudioSource), typeof(GoalDialog)).GetComponent<GoalDialog>();
		var t = goal.transform;
		goal.kohane = player;
		goal.lifeDisplay = Number("Life", t);
		goal.timeSecondDisplay = Number("TimeSecond", t);
		goal.timeThirdDisplay = Number("TimeThird", t);
		goal.comboDisplay = Number("Combo", t);
		goal.lifeScoreDisplay = Number("LifeScore", t);
		goal.timeScoreDisplay = Number("TimeScore", t);
		goal.comboScoreDisplay = Number("ComboScore", t);
		goal.totalScoreDisplay = Number("TotalScore", t);
		goal.rankDisplay = Ui("Rank", t, typeof(Image)).GetComponent<Image>();
		goal.rankIconS = Art("rank_s"); goal.rankIconA = Art("rank_a"); goal.rankIconB = Art("rank_b");
		goal.rankIconC = Art("rank_c"); goal.rankIconD = Art("rank_d");
		goal.nextStageButton = Ui("NextStageButton", t, typeof(Button));
		goal.nextStageButton.SetActive(false);
		goal.line = Ui("Line", t, typeof(Image));
		goal.goalKira = Ui("GoalKira", t, typeof(Image));
		goal.goalText = Ui("GoalText", t, typeof(Animator));
		goal.goalCircle = Ui("GoalCircle", t, typeof(Animator));
		foreach (var se in new[] { "sePlayerShowScore", "sePlayerShowRank", "sePlayerShowRankS", "voicePlayerShowRankS", "sceneBgm" })
			Set(goal, se, Add<AudioSource>(se, t));
		var badge = Add<Animator>("NewRecordBadge", t);
		badge.gameObject.SetActive(false);
		Set(goal, "newRecordBadge", badge);
		Ui("GoalCall", t, typeof(Image));
		var board = Ui("GoalScoreBoard", t).transform;
		Ui("LifePoint", Ui("Life", board).transform, typeof(Image), typeof(SpriteFader));
		var timeBoard = Ui("Time", board).transform;
		Ui("PointSecond", timeBoard, typeof(Image), typeof(SpriteFader));
		Ui("PointThird", timeBoard, typeof(Image), typeof(SpriteFader));
		Ui("ComboPoint", Ui("Combo", board).transform, typeof(Image), typeof(SpriteFader));
		var number = Ui("StageNumberBoard", board, typeof(SpriteFader), typeof(GoalStageNumberBoard)).GetComponent<GoalStageNumberBoard>();
		var one = Ui("OneDigits", number.transform);
		var two = Ui("TwoDigits", number.transform);
		Set(number, "oneDigits", one);
		Set(number, "twoDigits", two);
		Set(number, "oneDigitsD1", Ui("D1", one.transform, typeof(Image)).GetComponent<Image>());
		Set(number, "twoDigitsD1", Ui("D1", two.transform, typeof(Image)).GetComponent<Image>());
		Set(number, "twoDigitsD10", Ui("D10", two.transform, typeof(Image)).GetComponent<Image>());
		Set(number, "numberSprites", Many(10, i => Art("number_" + i)));
		return goal;
	}

	/// <summary>The panel prefabs, each named after its class; "Panel" tag, the goal "Goal" with its "Finish" area.</summary>
	static GameObject[] PanelPrefabs()
	{
		var popUpCoin = Prefab(Obj("PopUpCoin", null, typeof(Animator)));
		var blank = Panel<PanelBlank>();
		var list = new[] {
			Panel<PanelStart>(), Panel<PanelFloor>(), Panel<PanelCoin>(), Panel<PanelPlatinumCoin>(), Panel<PanelTimeUp>(),
			Panel<PanelTimeDown>(), Panel<PanelJumpUp>(), Panel<PanelJumpDown>(), Panel<PanelSpeedUp>(), Panel<PanelSpeedDown>(),
			Panel<PanelLife>(), Panel<PanelLevelUp>(), Panel<PanelArrowUp>(), Panel<PanelArrowDown>(), Panel<PanelArrowLeft>(),
			Panel<PanelArrowRight>(), Panel<PanelArrowRandom>(), Panel<PanelDoubleArrowUp>(), Panel<PanelDoubleArrowDown>(),
			Panel<PanelDoubleArrowLeft>(), Panel<PanelDoubleArrowRight>(), Panel<PanelNoDamage>(), Panel<PanelDokuro>(),
			Panel<PanelBroom>(), Panel<PanelReturn>(), Panel<PanelIce>(), Panel<PanelPitfall>(), Panel<PanelGoal>(), blank,
		};
		foreach (var p in list)
		{
			// a ridden special panel turns into a plain floor
			Set(p.GetComponent<Panel>(), "prefabFlowerPanels", new[] { list[1] });
			var coin = p.GetComponent<PanelCoin>();
			if (coin != null) coin.prefabPopUpCoin = popUpCoin;
			var platinum = p.GetComponent<PanelPlatinumCoin>();
			if (platinum != null) platinum.prefabPopUpCoin = popUpCoin;
		}
		var ice = list.Single(p => p.name == "PanelIce").GetComponent<PanelIce>();
		ice.modelIceBreak = Prefab(Obj("IceBreak", null)); Obj("Model", ice.modelIceBreak.transform, typeof(Animator));
		ice.prefabPanelBlank = blank;
		var pit = list.Single(p => p.name == "PanelPitfall").GetComponent<PanelPitfall>();
		pit.modelPitfallOpen = Prefab(Obj("PitfallOpen", null)); Obj("Model", pit.modelPitfallOpen.transform, typeof(Animator));
		pit.prefabPanelBlank = blank;
		pit.closedPitfall = Obj("Closed", pit.transform);
		Set(pit, "sePlayer", Obj("SePlayer", pit.transform, typeof(AudioSource)));
		var goal = list.Single(p => p.name == "PanelGoal");
		goal.tag = "Goal";
		var finish = Obj("Finish", goal.transform, typeof(BoxCollider));
		finish.tag = "Finish";
		finish.GetComponent<BoxCollider>().isTrigger = true;
		finish.transform.localPosition = new Vector3(0f, 5f, 0f);	// the air over the goal
		finish.transform.localScale = new Vector3(0.9f, 10f, 0.9f);
		var startLine = Obj("StartLine", null, typeof(BoxCollider), typeof(StartLine));
		startLine.GetComponent<BoxCollider>().isTrigger = true;
		startLine.transform.localScale = new Vector3(20f, 20f, 0.2f);
		return list.Concat(new[] { Prefab(startLine) }).ToArray();
	}

	static GameObject Panel<T>() where T : Panel
	{
		var go = Obj(typeof(T).Name, null, typeof(BoxCollider), typeof(T));
		go.tag = "Panel";
		go.GetComponent<BoxCollider>().isTrigger = true;
		go.transform.localScale = new Vector3(1.5f, 1f, 1.5f);
		return Prefab(go);
	}

	static GameObject Prefab(GameObject go) { return Engine.MakePrefab(go); }
}
