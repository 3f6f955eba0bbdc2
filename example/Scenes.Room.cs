// Host part: builds SceneKohaneRoom (Kohane's room: dressing by drag and drop, view mode, camera, share).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Room()
	{
		Obj("BgmPlayer", null, typeof(AudioSource));
		var voice = Obj("Voice", null, typeof(AudioSource));
		var camera = Obj("Main Camera", null, typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 1f, 1.5f);
		camera.transform.eulerAngles = new Vector3(7f, 180f, 0f);

		// the heroine: CostumeChenge puts the saved costume's model under it as "Model"
		var heroine = Obj("Kohane", null, typeof(CostumeChenge));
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
		room.hatenaObject = Many(26, i => Ui("Hatena" + i, room.panelObject.transform));
		room.ViewCameraObject = Many(3, i => Shown("ViewCameraButton" + (i + 1), false));
		room.PauseModeNow = Shown("PauseModeNow", false);
		room.ViewModeNow = Shown("ViewModeNow", true);
		room.ShareButton = Shown("ShareButton", false);
		Set(room, "shareButton", room.ShareButton);
		room.sousaInfo = Shown("SousaInfo", false);
		room.crossbuttonImage = Shown("CrossButton", false);
		room.joystick_back = Shown("JoystickBack", false);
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
		t.TouchObject = Many(26, i =>
		{
			var slot = Ui("Slot" + i, list.transform);
			var icon = Ui("TouchCostume" + i, slot.transform);
			Ui("Icon", icon.transform, typeof(Image));
			Ui("Comment", icon.transform).SetActive(false);
			return icon;
		});
		t.nowSelectObject = Many(26, i => Ui("NowSelect" + i, t.TouchObject[i].transform.parent));
		GameObject Mark(string name, float x, float y) { var g = Ui(name, canvas); g.transform.position = new Vector3(x, y, 0f); return g; }
		t.RengLeft = Mark("RengLeft", 300f, 320f);
		t.RengRight = Mark("RengRight", 800f, 320f);
		t.RengUp = Mark("RengUp", 550f, 600f);
		t.RengDoun = Mark("RengDoun", 550f, 100f);

		// three stat badges: Powre[i] holds its number digit; the first badge also a second digit
		t.Powre = Many(3, i => Ui("Powre" + i, room.panelObject.transform, typeof(Animator), typeof(Image)));
		t.digit1_1 = Ui("Digit1", t.Powre[0].transform, typeof(Image));
		Ui("Digit2", t.Powre[0].transform, typeof(Image));
		t.digits1_2 = Ui("Digit1", t.Powre[1].transform, typeof(Image));
		t.digits1_3 = Ui("Digit1", t.Powre[2].transform, typeof(Image));
		t.costumePowreSpeed = Art("powre_speed");
		t.costumePowreJump = Art("powre_jump");
		t.costumePowreTime = Art("powre_time");
		t.costumePowreLife = Art("powre_life");
		t.costumePowreNon = Art("powre_non");
		t.costumePowreSpeedNum = Many(4, i => Art("powre_speed_" + i));
		t.costumePowreJumpNum = Many(4, i => Art("powre_jump_" + i));
		t.costumePowreTimeNum = Many(4, i => Art("powre_time_" + i));
		t.costumePowreLifeNum = Many(3, i => Art("powre_life_" + i));
		t.costumePowreShowNameList = new Sprite[3];
		t.costumePowreShowNumList = new Sprite[3];
		t.transparencyPanel = Shown("TransparencyPanel", false);

		// the change effect; its clip's events call ChangePause
		t.circle = Prop("ChangeCircle");
		t.cylinder = Prop("ChangeCylinder");
		t.changeEff = Obj("ChangeEffect", null, typeof(Animator), typeof(ChangePause));
		t.seCostumeChenge = Obj("SeCostumeChange", null, typeof(AudioSource));
		t.voice = voice;
		t.voiceAudioClip = Many(3, i => Clip("voice_costume_" + i));
		var pause = t.changeEff.GetComponent<ChangePause>();
		pause.voice = voice;
		pause.voiceAudioClip = Many(3, i => Clip("voice_pause_" + i));
		pause.changeSe = Obj("SeChange", null, typeof(AudioSource));
	}
}
