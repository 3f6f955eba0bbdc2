// Host part: builds the menu scenes SceneOption, SceneProfile, SceneCredit and SceneDebugRoomGroomParameter.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The audio mixer asset that the options screen drives ("Bgm", "Se", "Voice").</summary>
	public static readonly AudioMixer Mixer = new AudioMixer { name = "MainMixer" };

	static void SceneOption()
	{
		var option = Add<SceneOption>("SceneOption", null);
		Set(option, "mixer", Mixer);
		var tutorial = Ui("TutorialWindow", null, typeof(TutorialWindow));
		tutorial.SetActive(false);
		Set(option, "tutorialWindow", tutorial.GetComponent<TutorialWindow>());

		var bgm = Add<AudioSource>("BgmPlayer", null);
		bgm.clip = Clip("bgm_option");
		bgm.loop = true;
		bgm.Play();

		Ui("SliderVolumeBgm", null, typeof(Slider)).GetComponent<Slider>().onValueChanged.AddListener(option.OnVolumeChangeBgm);
		Ui("SliderVolumeSe", null, typeof(Slider)).GetComponent<Slider>().onValueChanged.AddListener(option.OnVolumeChangeSe);
		Ui("SliderVolumeVoice", null, typeof(Slider)).GetComponent<Slider>().onValueChanged.AddListener(option.OnVolumeChangeVoice);
	}

	static void SceneProfile()
	{
		var scene = Add<SceneProfile>("SceneProfile", null);
		Ui("profile_black", null, typeof(Image), typeof(ProfileBlack)).GetComponent<Image>().enabled = false;
		Ui("ExitButton", null, typeof(Button)).GetComponent<Button>().onClick.AddListener(scene.Exit);

		var boards = Ui("Boards", null, typeof(ProfileBoardManager)).transform;
		Ui("TouchBlocker", boards, typeof(Image));
		foreach (var who in new[] { "kohane", "tobio", "hop" })
		{
			var character = Obj(who, null, typeof(Animator), typeof(AudioSource), typeof(ProfileCharacter));
			character.GetComponent<AudioSource>().clip = Clip("voice_name_" + who);

			var board = Ui("Board" + char.ToUpper(who[0]) + who.Substring(1), boards, typeof(ProfileBoard)).GetComponent<ProfileBoard>();
			board.targetCharacter = character.GetComponent<ProfileCharacter>();
			Ui("Pict", board.transform, typeof(Image), typeof(Animator));
			var voice = Ui("SampleVoiceButton", board.transform, typeof(Button), typeof(Animator), typeof(AudioSource), typeof(ProfileSampleVoice));
			voice.GetComponent<ProfileSampleVoice>().voices = Many(3, i => Clip("voice_sample_" + who + i));
		}
	}

	static void SceneCredit()
	{
		var credit = Add<SceneCredit>("SceneCredit", null);
		var dialog = Ui("OpenBrowserDialog", null, typeof(OpenBrowserDialog));
		var window = Ui("Window", dialog.transform);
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
		screen.jumpPowers = Many(10, i => Ui("JumpPower" + i, root, typeof(InputField)).GetComponent<InputField>());
		screen.moveSpeedLimits = Many(10, i => Ui("MoveSpeedLimit" + i, root, typeof(InputField)).GetComponent<InputField>());
		screen.acceleratingPower = Many(10, i => Ui("AcceleratingPower" + i, root, typeof(InputField)).GetComponent<InputField>());
		screen.panelSpeedLimit = Many(10, i => Ui("PanelSpeedLimit" + i, root, typeof(InputField)).GetComponent<InputField>());
		screen.joypadSensitives = Many(2, i => Ui("JoypadSensitive" + i, root, typeof(InputField)).GetComponent<InputField>());
		screen.infoNum = Many(SceneWarmUp.info.Length, i => Ui("Info" + i, root, typeof(InputField)).GetComponent<InputField>());
		screen.noDamageTime = Ui("NoDamageTime", root, typeof(InputField)).GetComponent<InputField>();
	}
}
