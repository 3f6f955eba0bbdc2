// Tests: options, profile, credits, the debug tuning screen and the engine-driven cosmetic parts.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yuremono;

public class MenuTests : GameTest
{
	/// <summary>
	/// GameObject.Find also accepts hierarchy paths such as "Boards/BoardTobio".
	/// </summary>
	static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Steps at most 200 frames and returns false if the scene never becomes active.
	/// </summary>
	static bool LoadsScene(string scene) { return Engine.StepUntil(() => Engine.ActiveScene == scene, 200); }
	/// <summary>
	/// Fixed order: upper drink, hop-up timer, stand, coin world; the asserts compare it with
	/// four-element arrays.
	/// </summary>
	static int[] ItemStock() { return new[] { SaveManager.loadUpTDrink(), SaveManager.loadHopupTimer(), SaveManager.loadStand(), SaveManager.loadCoinWorld() }; }
	/// <summary>
	/// Music players are counted by their object name, so the navigation test can demand exactly
	/// one.
	/// </summary>
	static AudioSource[] BgmPlayers() { return Object.FindObjectsOfType<AudioSource>().Where(s => s.name == "BgmPlayer").ToArray(); }

	[Fact]
	public void OptionsShowSavedVolumesDriveTheMixerAndSaveOnOk()
	{
		SaveManager.saveSoundVolumeBgm(0.3f);
		SaveManager.saveSoundVolumeSe(0.5f);
		SaveManager.saveSoundVolumeVoice(0.7f);
		// The volumes are saved before the load, so the sliders must start from them.
		Load("SceneOption");

		var bgm = Get<Slider>("SliderVolumeBgm");
		Assert.Equal(new[] { 0.3f, 0.5f, 0.7f }, new[] { bgm.value, Get<Slider>("SliderVolumeSe").value, Get<Slider>("SliderVolumeVoice").value });
		bgm.value = 0.1f;
		Get<Slider>("SliderVolumeVoice").value = 0f;
		// Moving a slider drives the mixer at once: 0.1 gives -30 dB here, and 0 gives -80 dB.
		Assert.Equal(-30f, Scenes.Mixer.Values["Bgm"], 3);
		// Se was not touched, so it stays at the converted value of its saved 0.5.
		Assert.Equal(Utility.ConvertDb(0.5f), Scenes.Mixer.Values["Se"]);
		Assert.Equal(-80f, Scenes.Mixer.Values["Voice"]);

		Object.FindObjectOfType<SceneOption>().OnClickOk();
		Assert.True(LoadsScene("SceneTitle"));
		Assert.Equal(0.1f, SaveManager.loadSoundVolumeBgm());
		Assert.Equal(0f, SaveManager.loadSoundVolumeVoice());
		// After OK and the return to the title, no music player object is left.
		Assert.Empty(BgmPlayers());
	}

	[Fact]
	public void OptionsCancelLeavesTheSavedVolume()
	{
		Load("SceneOption");
		Get<Slider>("SliderVolumeSe").value = 0.2f;
		Object.FindObjectOfType<SceneOption>().OnClickCancel();
		Assert.True(LoadsScene("SceneTitle"));
		// Cancel discards the 0.2, so the stored Se volume stays at 1, the value read back when
		// none was saved.
		Assert.Equal(1f, SaveManager.loadSoundVolumeSe());
	}

	[Fact]
	public void OptionsNavigationKeepsOneMusicPlayer()
	{
		Load("SceneOption");
		var player = BgmPlayers().Single();
		Get<Slider>("SliderVolumeBgm").value = 0.4f;

		Object.FindObjectOfType<SceneOption>().OnClickProfile();
		Assert.True(LoadsScene("SceneProfile"));
		// The 0.4 is stored on leaving for the profile, without OK being pressed.
		Assert.Equal(0.4f, SaveManager.loadSoundVolumeBgm());
		Assert.Same(player, BgmPlayers().Single());

		Get<Button>("ExitButton").onClick.Invoke();
		Assert.True(LoadsScene("SceneOption"));
		// One frame after returning lets the reloaded options scene run Start before the player
		// count is checked.
		Engine.Step();
		// The same music player object survives the round trip, so no second one is created.
		Assert.Same(player, BgmPlayers().Single());

		Object.FindObjectOfType<SceneOption>().OnClickCredit();
		Assert.True(LoadsScene("SceneCredit"));
		Get<Button>("ExitButton").onClick.Invoke();
		Assert.True(LoadsScene("SceneOption"));
		Engine.Step();
		Object.FindObjectOfType<SceneOption>().OnClickNews();
		// The news button leads to SceneShop, and the music player is still the same single
		// object.
		Assert.True(LoadsScene("SceneShop"));
		Assert.Same(player, BgmPlayers().Single());
	}

	[Fact]
	public void OptionsTutorialOpensTheWindow()
	{
		Load("SceneOption");
		Assert.Null(Object.FindObjectOfType<TutorialWindow>());
		Object.FindObjectOfType<SceneOption>().OnClickTutorial();
		Assert.True(Object.FindObjectOfType<TutorialWindow>() != null);
	}

	[Fact]
	public void ProfileCharacterOpensItsBoardAndCloses()
	{
		Load("SceneProfile");
		var tobio = Get<ProfileCharacter>("tobio");
		var board = Get<ProfileBoard>("Boards/BoardTobio");
		var exit = Get<Button>("ExitButton");

		tobio.Up();
		// Pressing the character triggers its "Up" animation, darkens the screen, slides in only
		// its own board, adds a touch blocker, disables Exit and plays one voice.
		Assert.Contains("Up", tobio.GetComponent<Animator>().Triggers);
		Assert.True(Get<Image>("profile_black").enabled);
		Assert.Contains("In", board.transform.FindChild("Pict").GetComponent<Animator>().Triggers);
		Assert.Empty(Get<ProfileBoard>("Boards/BoardKohane").transform.FindChild("Pict").GetComponent<Animator>().Triggers);
		Assert.NotNull(GameObject.Find("Boards/TouchBlocker"));
		Assert.False(exit.interactable);
		Assert.Equal(1, tobio.GetComponent<AudioSource>().PlayCount);

		var sample = board.transform.FindChild("SampleVoiceButton").GetComponent<ProfileSampleVoice>();
		sample.OnClickSampleVoiceButton();
		// The sample voice button plays a clip chosen from its own voices list.
		Assert.Contains(sample.GetComponent<AudioSource>().clip, sample.voices);
		Assert.True(sample.GetComponent<AudioSource>().isPlaying);

		board.OnClickClose();
		Assert.Contains("Back", tobio.GetComponent<Animator>().Triggers);
		Assert.Contains("Out", board.transform.FindChild("SampleVoiceButton").GetComponent<Animator>().Triggers);
		Assert.True(exit.interactable);
		// 1.5 s lets the close animations finish: the dark overlay turns off and the touch blocker
		// is removed.
		Engine.StepSeconds(1.5f);
		Assert.False(Get<Image>("profile_black").enabled);
		Assert.Null(GameObject.Find("Boards/TouchBlocker"));
	}

	[Fact]
	public void CreditLinkAsksThenOpensTheAddress()
	{
		Load("SceneCredit");
		var links = Object.FindObjectsOfType<Button>().Where(b => b.name == "LinkButton").ToArray();
		int logged = Application.Log.Count;
		// links holds the objects named LinkButton in FindObjectsOfType order; the second one is
		// clicked.
		links[1].onClick.Invoke();
		Assert.NotNull(GameObject.Find("OpenBrowserDialog/Window"));
		// The click only opens the confirmation dialog; nothing is logged before Yes.
		Assert.Equal(logged, Application.Log.Count);
		Object.FindObjectOfType<OpenBrowserDialog>().OnClickYesButton();
		// After Yes, exactly one OpenURL entry is logged and the dialog window is gone.
		Assert.Equal(new[] { "OpenURL https://example.com/credit/sound" }, Application.Log.Skip(logged));
		Assert.Null(GameObject.Find("OpenBrowserDialog/Window"));
	}

	[Fact]
	public void DebugTuningFillsSavesAndRestoresDefaults()
	{
		SaveManager.saveDebugGroomParameterJumpPower(2, 250f);
		Load("SceneDebugRoomGroomParameter");
		var screen = Object.FindObjectOfType<SceneDebugGroomParameter>();
		// The saved 250 shows for index 2, while the unsaved index 0 shows its default of 190.
		Assert.Equal("250", screen.jumpPowers[2].text);
		Assert.Equal("190", screen.jumpPowers[0].text);
		Assert.Equal("0.04", screen.joypadSensitives[0].text);
		// The info fields mirror SceneWarmUp.info value by value as text.
		Assert.Equal(SceneWarmUp.info.Select(v => "" + v), screen.infoNum.Select(f => f.text));

		screen.moveSpeedLimits[9].text = "13.5";
		screen.noDamageTime.text = "3";
		screen.OnClickEnter();
		// One step lets Enter's scene load to the debug room complete; the typed fields are then
		// read back from the save.
		Engine.Step();
		Assert.Equal("SceneDebugRoom", Engine.ActiveScene);
		Assert.Equal(13.5f, SaveManager.loadDebugGroomParameterMoveSpeedLimit(9));
		Assert.Equal(3f, SaveManager.loadDebugGroomParameterNoDamage());

		Load("SceneDebugRoomGroomParameter");
		Object.FindObjectOfType<SceneDebugGroomParameter>().OnClickDefault();
		Engine.Step();
		// Default reloads this same scene, and two steps are needed before the new screen's fields
		// can be read.
		Engine.Step();
		Assert.Equal("SceneDebugRoomGroomParameter", Engine.ActiveScene);
		screen = Object.FindObjectOfType<SceneDebugGroomParameter>();
		Assert.Equal("200", screen.jumpPowers[1].text);
		// Index 2 is back to its default of 205, replacing the saved 250.
		Assert.Equal("205", screen.jumpPowers[2].text);
		Assert.Equal("12", screen.moveSpeedLimits[9].text);
		Assert.Equal("7", screen.noDamageTime.text);
	}

	[Fact]
	public void DebugTuningGrantsAndShopButtons()
	{
		SaveManager.saveGetCostume(1);
		SaveManager.saveGetCostume(7);
		SaveManager.addCoinCount(120);
		Load("SceneDebugRoomGroomParameter");
		var screen = Object.FindObjectOfType<SceneDebugGroomParameter>();

		screen.OnClickCostumeReset();
		Assert.True(SaveManager.loadGetCostume(1));
		// The costume reset keeps costume 1 but removes costume 7.
		Assert.False(SaveManager.loadGetCostume(7));
		screen.OnClickItemNum90Reset();
		Assert.Equal(new[] { 90, 90, 90, 90 }, ItemStock());
		screen.OnClickItemNumReset();
		Assert.Equal(new[] { 0, 0, 0, 0 }, ItemStock());
		screen.OnClickCoinGetReset();
		// The coin grant adds 500000 to the existing 120.
		Assert.Equal(500120, SaveManager.loadCoinCount());

		screen.OnClickTobioShopDesertButton();
		// The desert shop button sets StageKind to 1 before loading the shop.
		Assert.Equal(1, SceneWorld.StageKind);
		Assert.True(LoadsScene("SceneShop"));
	}

	[Fact]
	public void SwayingBoneChainSwingsWhenItsRootMovesAndSettles()
	{
		Transform root = null, bone = null;
		Engine.Build(() =>
		{
			root = Scenes.Obj("Ribbon", null, typeof(YureManager)).transform;
			bone = Scenes.Obj("Bone1", root, typeof(YureBone)).transform;
			var tip = Scenes.Obj("Bone2", bone, typeof(YureBone)).transform;
			tip.localPosition = new Vector3(-1f, 0f, 0f);
			// Each bone's child lies one unit along -x, so the chain points along -x at rest;
			// Bone3 is only an end point.
			bone.GetComponent<YureBone>().child = tip;
			var end = Scenes.Obj("Bone3", tip).transform;
			end.localPosition = new Vector3(-1f, 0f, 0f);
			tip.GetComponent<YureBone>().child = end;
		});
		// The swing is the angle in degrees between the bone's rotated -x axis and world -x.
		System.Func<float> swing = () => Vector3.Angle(bone.rotation * new Vector3(-1f, 0f, 0f), new Vector3(-1f, 0f, 0f));
		Engine.StepSeconds(1f);
		// The rest angle is measured after one second of settling.
		float atRest = swing();

		// A 0.5 unit jump of the root along z has to swing the first bone by more than 10 degrees
		// within 30 frames.
		root.position = new Vector3(0f, 0f, 0.5f);
		float most = 0f;
		for (int i = 0; i < 30; i++) { Engine.Step(); most = Mathf.Max(most, swing()); }
		Engine.StepSeconds(20f);

		Assert.True(most > 10f, "swing " + most);
		// After 20 s the chain must be back within 1 degree of its rest angle.
		Assert.True(swing() < atRest + 1f, "after settling " + swing() + " rest " + atRest);
	}

	[Theory]
	[InlineData("SH-01E", "Mobile/Unlit (Supports Lightmap)")]
	[InlineData("Pixel 7", "Toon/Lit Outline")]
	public void ShaderSwitchPicksTheShaderByDeviceModel(string model, string shader)
	{
		string saved = SystemInfo.deviceModel;
		// The model is put back in finally, so a failing assert does not leak it into later tests.
		SystemInfo.deviceModel = model;
		try
		{
			GameObject mesh = null, skinned = null;
			Engine.Build(() =>
			{
				mesh = Scenes.Obj("Prop", null, typeof(MeshRenderer), typeof(ShaderSwitchMeshRenderer));
				skinned = Scenes.Obj("Body", null, typeof(SkinnedMeshRenderer), typeof(ShaderSwitchSkinnedMeshRenderer));
			});
			// One step runs the switchers' Start before the materials are checked.
			Engine.Step();
			Assert.Equal(shader, mesh.GetComponent<MeshRenderer>().material.shader.name);
			Assert.Equal(shader, skinned.GetComponent<SkinnedMeshRenderer>().material.shader.name);
		}
		finally { SystemInfo.deviceModel = saved; }
	}

	[Fact]
	public void RotateAnimationTurnsItsObjectEachFixedStep()
	{
		RotateAnimation prop = null;
		Engine.Build(() => { prop = Scenes.Add<RotateAnimation>("Windmill", null); prop.rotateSpeed = new Vector3(0f, 0f, 3f); });
		for (int i = 0; i < 10; i++) Engine.Step(Time.fixedDeltaTime);
		// 3 degrees per fixed step over 10 fixed steps gives 30 degrees about z.
		Assert.Equal(30f, prop.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void WithCameraFollowsThePlayer()
	{
		SaveManager.saveSelectedStage("mapData1");
		SaveManager.saveSelectedStageNumber(1);
		Load("ScenePlayingGame");
		var player = GameObject.Find("Kohane").transform;
		var camera = Camera.main.transform;
		player.position = player.position + new Vector3(1.5f, 0f, 3f);
		Engine.Step();
		// Two steps let the camera catch up with the moved player.
		Engine.Step();
		Vector3 p = player.position, c = camera.position;
		Assert.Equal(p.x, c.x, 3);
		Assert.Equal(5f, c.y, 3);
		Assert.Equal(p.z - 2f, c.z, 3);
		// The camera keeps the player's x, stays at height 5, sits 2 units behind in z, and is
		// pitched 35 degrees.
		Assert.Equal(35f, camera.eulerAngles.x, 2);
	}
}
