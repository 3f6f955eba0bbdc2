// Tests of Kohane's room (SceneKohaneRoom as the host builds it): gift, costume change, confirm, view mode, camera, share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the room scene through its public handlers and the simulated input and engine, then
/// checks save data, object activity, animator triggers and camera positions. Each test loads the
/// scene fresh. Dress imitates a press, drag and release on a costume icon by setting Input fields
/// between engine steps. EnterView forces the heroine's animator into the state where a place is
/// drawn. Room, Costumes and Model look the live objects up on every access, so they follow
/// replacements such as the model swapped in by a costume change.
/// </summary>
public class RoomTests : GameTest
{
	static KohaneRoom Room { get { return UnityEngine.Object.FindObjectOfType<KohaneRoom>(); } }
	static TouchCostumeButton Costumes { get { return UnityEngine.Object.FindObjectOfType<TouchCostumeButton>(); } }
	static GameObject Model { get { return GameObject.Find("Model"); } }
	/// <summary>
	/// Screen point where a costume drop is accepted; a drop at x 100 on the same height is refused
	/// in DroppedCostumeIsPutOnWhenTheChangeClipFires.
	/// </summary>
	static readonly Vector3 InDropArea = new Vector3(550f, 320f, 0f);

	/// <summary>Presses costume n's icon, drags it to the point and lets go, as the mouse would.</summary>
	static void Dress(int n, Vector3 at)
	{
		// The press always starts at the same point, whichever icon is pressed.
		Input.mousePosition = new Vector3(200f, 300f, 0f);
		Input.mouseButton[0] = true;
		// The icon's handler is called by reflection with n padded to two digits, so 4 calls
		// TouchCostume04.
		typeof(TouchCostumeButton).GetMethod("TouchCostume" + n.ToString("00")).Invoke(Costumes, null);
		// A step after each input change lets the per-frame update see first the held button, then
		// the moved pointer.
		Engine.StepSeconds(0.05f);
		Input.mousePosition = at;
		Engine.StepSeconds(0.05f);
		Input.mouseButton[0] = false;
		// mouseButtonUp is raised for exactly one Step and then cleared, so the release is seen by
		// a single frame only.
		Input.mouseButtonUp[0] = true;
		Engine.Step();
		Input.mouseButtonUp[0] = false;
		Engine.StepSeconds(0.05f);
	}

	[Fact]
	public void FirstVisitGiftIsGivenOnce()
	{
		Load("SceneKohaneRoom");
		// The first load opens the gift window, grants costume 25, 10000 coins and one of each of
		// the four stock items.
		Assert.True(Room.itemGetWindow.activeSelf);
		Assert.True(SaveManager.loadGetCostume(25));
		// Costume 25's hatenaObject is off once it is owned, while 2 stays on and 0 and 1 stay
		// off.
		Assert.False(Room.hatenaObject[25].activeSelf);
		Assert.True(Room.hatenaObject[2].activeSelf);
		Assert.False(Room.hatenaObject[0].activeSelf || Room.hatenaObject[1].activeSelf);
		Assert.Equal(10000, SaveManager.loadCoinCount());
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { SaveManager.loadStand(), SaveManager.loadHopupTimer(), SaveManager.loadUpTDrink(), SaveManager.loadCoinWorld() });

		// A second load grants nothing again: the window stays hidden and coins and stock are
		// unchanged.
		Load("SceneKohaneRoom");
		Assert.False(Room.itemGetWindow.activeSelf);
		Assert.Equal(10000, SaveManager.loadCoinCount());
		Assert.Equal(1, SaveManager.loadStand());
	}

	[Fact]
	public void DroppedCostumeIsPutOnWhenTheChangeClipFires()
	{
		Load("SceneKohaneRoom");
		var t = Costumes;
		var oldModel = Model;
		var effect = t.changeEff.GetComponent<Animator>();

		// The drop only fires the change effect and marks the selection; the model stays the same
		// object until the clip event below.
		Dress(4, InDropArea);
		Assert.Equal(new[] { "change_eff_trigger" }, effect.Triggers);
		Assert.True(t.transparencyPanel.activeSelf);
		Assert.True(t.nowSelectObject[4].activeSelf);
		Assert.False(t.nowSelectObject[1].activeSelf);
		Assert.Same(oldModel, Model);
		// the badges: speed 3, jump 3, life 1; no second time digit
		Assert.Equal(new[] { t.costumePowreSpeed, t.costumePowreJump, t.costumePowreLife }, t.Powre.Select(p => p.GetComponent<Image>().sprite));
		// Number sprites are indexed by value, so costume 4's speed 3, jump 3 and life 1 pick
		// entries 3, 3 and 1.
		Assert.Equal(new[] { t.costumePowreSpeedNum[3], t.costumePowreJumpNum[3], t.costumePowreLifeNum[1] }, new[] { t.digit1_1, t.digits1_2, t.digits1_3 }.Select(d => d.GetComponent<Image>().sprite));
		Assert.False(t.Powre[0].transform.GetChild(1).gameObject.activeSelf);

		// the change clip's events
		t.changeEff.SendMessage("CostumeChangeTiming");
		Engine.StepSeconds(0.05f);
		// The old model is destroyed; Unity's overloaded == reports a destroyed object as null,
		// which a plain reference check would not.
		Assert.True(oldModel == null);
		Assert.NotNull(Model);
		Assert.Equal(TreasureButton.COSTUME.COSTUME_NUM_04, UnityEngine.Object.FindObjectOfType<CostumeChenge>().costume);
		Assert.False(t.transparencyPanel.activeSelf);
		t.changeEff.SendMessage("ChangePauseKind");
		// The pose trigger name is built from the static changePauseLot plus one, so a draw of 2
		// expects change_pause03_trigger.
		Assert.Equal(new[] { "change_pause0" + (TouchCostumeButton.changePauseLot + 1) + "_trigger" }, Model.GetComponent<Animator>().Triggers);

		// a drop outside the area changes nothing and the icon goes home
		var model = Model;
		Dress(8, new Vector3(100f, 320f, 0f));
		// Still a single trigger overall: the refused drop did not fire the effect again, and
		// costume 4 stays selected.
		Assert.Single(effect.Triggers);
		Assert.Equal(4, t.costume);
		Assert.True(t.nowSelectObject[4].activeSelf);
		// The refused icon is put back at its home local position.
		Assert.Equal(Vector3.zero, t.TouchObject[8].transform.localPosition);
		Assert.Same(model, Model);
	}

	[Fact]
	public void ConfirmSavesTheCostumeAndItsBonusesToTheCloud()
	{
		// Sign up and log in first so the confirm has an account to write to; each callback
		// asserts success.
		ServerSynchronizer.Signup("kohane@example.com", ok => Assert.True(ok));
		ServerSynchronizer.Login("kohane@example.com", "secret", ok => Assert.True(ok));
		Load("SceneKohaneRoom");
		Dress(4, InDropArea);

		Room.OnClickDecisionButton();
		Assert.True(Room.openDecisionDialogObject.activeSelf);
		// Cancelling closes the dialog and leaves the saved costume at 01.
		Room.OnClickDecisionNoButton();
		Assert.False(Room.openDecisionDialogObject.activeSelf);
		Assert.Equal(TreasureButton.COSTUME.COSTUME_NUM_01, SaveManager.loadCurrentCostume());

		Room.OnClickDecisionButton();
		Room.OnClickDecisionYesButton();
		Assert.Equal(TreasureButton.COSTUME.COSTUME_NUM_04, SaveManager.loadCurrentCostume());
		// Costume 4's bonuses are stored as speed 3, jump 3, time 0 and life 1, matching the
		// badges shown before the confirm.
		Assert.Equal(new[] { 3, 3, 0, 1 }, new[] { SaveManager.loadCostumePowreSpeed(), SaveManager.loadCostumePowreJump(), SaveManager.loadCostumePowreTime(), SaveManager.loadCostumePowreLife() });
		object onServer = null;
		// The query's callback runs on a later Step, hence the Step before the check; Single
		// requires exactly one save record on the server.
		new NCMBQuery<NCMBObject>("Kohane2PersonalSave").FindAsync((list, e) => onServer = list.Single()["currentCostume"]);
		Engine.Step();
		// Convert.ToInt32 accepts whichever numeric type the stored value comes back as.
		Assert.Equal(4, Convert.ToInt32(onServer));
		Assert.True(Engine.StepUntil(() => Engine.ActiveScene == "SceneWorld", 300));
	}

	[Fact]
	public void ReturnLeavesUnsavedAndTheDressBoxSaves()
	{
		Load("SceneKohaneRoom");
		Dress(4, InDropArea);
		// Returning without confirming moves to the world but keeps costume 01 and speed 0 in the
		// save.
		Room.OnClickReturnWorldButton();
		Assert.True(Engine.StepUntil(() => Engine.ActiveScene == "SceneWorld", 300));
		Assert.Equal(TreasureButton.COSTUME.COSTUME_NUM_01, SaveManager.loadCurrentCostume());
		Assert.Equal(0, SaveManager.loadCostumePowreSpeed());

		Load("SceneKohaneRoom");
		Dress(2, InDropArea);
		// The dress box button saves the dropped costume, here 02 with speed 1, before switching
		// scenes.
		Room.OnClickKohaneBox();
		Assert.Equal(TreasureButton.COSTUME.COSTUME_NUM_02, SaveManager.loadCurrentCostume());
		Assert.Equal(1, SaveManager.loadCostumePowreSpeed());
		Assert.True(Engine.StepUntil(() => Engine.ActiveScene == "SceneKohaneBox", 300));
	}

	/// <summary>
	/// Camera positions expected under camera 1 for each place; its keys also serve as the set of
	/// place triggers that Places filters for.
	/// </summary>
	static readonly Dictionary<string, Vector3> FirstPreset = new Dictionary<string, Vector3>
	{
		{ "start_bed_move", new Vector3(-0.5f, 1f, 1.3f) },
		{ "start_chest_move", new Vector3(0f, 0.8f, -0.15f) },
		{ "start_desk_move", new Vector3(0.15f, 0.9f, -1.25f) },
		{ "start_mirror_move", new Vector3(0f, 0.8f, 0.5f) },
	};
	/// <summary>
	/// Keeps only place triggers, in firing order; others such as view_start are dropped.
	/// </summary>
	static string[] Places(Animator a) { return a.Triggers.Where(FirstPreset.ContainsKey).ToArray(); }

	/// <summary>Enters view mode and lets her reach the "view_start" state, where a place is drawn.</summary>
	static Animator EnterView()
	{
		Room.OnClickKohaneView();
		var heroine = Model.GetComponent<Animator>();
		Engine.StepSeconds(0.05f);
		// The place is drawn on reaching view_start, so the state is set directly instead of
		// waiting for the animation.
		heroine.SetState("view_start", "view_start");
		Engine.StepSeconds(0.05f);
		return heroine;
	}

	[Fact]
	public void ViewModeDrawsAPlaceAndPlacesTheCamera()
	{
		Load("SceneKohaneRoom");
		Room.OnClickKohaneView();
		var heroine = Model.GetComponent<Animator>();
		// Entering fires view_start, yet no place is drawn while that state has not been reached,
		// even after 0.1 s.
		Assert.Contains("view_start", heroine.Triggers);
		Engine.StepSeconds(0.1f);
		Assert.Empty(Places(heroine));

		heroine.SetState("view_start", "view_start");
		Engine.StepSeconds(0.05f);
		var first = Assert.Single(Places(heroine));
		Room.OnClickViewCamera1();
		// Camera 1 must sit at the drawn place's preset, within 1e-4.
		Assert.True(Vector3.Distance(FirstPreset[first], Room.cameraObject.transform.position) < 1e-4f);
		Assert.True(Room.ViewCameraObject[1].activeSelf);
		Assert.False(Room.ViewCameraObject[0].activeSelf);

		Room.OnClickKohaneViewEnd();
		Engine.StepSeconds(0.05f);
		// Ending view sets the state back to COSTUME_CHANGE, fires start_stand and puts the model
		// back at the origin.
		Assert.Equal((int)KohaneRoom.ROOM_STATE.COSTUME_CHANGE, KohaneRoom.currentState);
		Assert.Contains("start_stand", heroine.Triggers);
		Assert.Equal(Vector3.zero, Model.transform.position);

		// the next visit to view mode never draws the same place twice in a row
		heroine.Triggers.Clear();
		// Triggers were cleared just before, so Single sees only the new draw.
		EnterView();
		Assert.NotEqual(first, Assert.Single(Places(heroine)));
	}

	[Fact]
	public void PauseFreezesTheRoomAndTheCrossButtonsMoveTheCameraInItsBox()
	{
		Load("SceneKohaneRoom");
		var heroine = EnterView();
		var camera = Room.cameraObject.transform;
		var start = camera.localPosition;
		// Before pausing, the cross buttons leave the camera where it is.
		Room.OnClickCrossbuttonUp();
		Engine.StepSeconds(0.1f);
		Assert.Equal(start, camera.localPosition);

		// PauseCamera toggles: this call stops the heroine and chair animators and shows sousaInfo
		// and the share button; the second call below restores speed 1 and hides the share button.
		Room.PauseCamera();
		Assert.Equal(0f, heroine.speed);
		Assert.Equal(0f, Room.chairObject.GetComponent<Animator>().speed);
		Assert.True(Room.sousaInfo.activeSelf);
		Assert.True(Room.ShareButton.activeSelf);
		Engine.StepSeconds(0.1f);
		// Holding up raises y by more than 0.03 in 0.1 s with x unchanged; after 3 s more y rests
		// between 1.98 and 2.0.
		Assert.True(camera.localPosition.y > start.y + 0.03f);
		Assert.Equal(start.x, camera.localPosition.x, 4);
		Engine.StepSeconds(3f);
		Assert.InRange(camera.localPosition.y, 1.98f, 2.0f);

		// Releasing the cross before unpausing stops the camera.
		Room.OnClickCrossbuttonNon();
		Room.PauseCamera();
		Assert.Equal(1f, heroine.speed);
		Assert.False(Room.ShareButton.activeSelf);

		// the bed's top view, paused: the cross buttons move the camera across the room at its height
		while (!Places(heroine).Contains("start_bed_move"))
		{
			// Leave and re-enter view, clearing triggers each time, until the bed place is drawn.
			Room.OnClickKohaneViewEnd();
			Engine.StepSeconds(0.05f);
			heroine.Triggers.Clear();
			EnterView();
		}
		Room.OnClickViewCamera1();
		Room.OnClickViewCamera2();
		Room.PauseCamera();
		Room.OnClickCrossbuttonLeft();
		Engine.StepSeconds(0.1f);
		// In the bed's top view, left moves x up from -1 by more than 0.03 in 0.1 s while y stays
		// exactly 2.
		Assert.True(camera.localPosition.x > -1f + 0.03f);
		Assert.Equal(2f, camera.localPosition.y);
	}

	[Fact]
	public void ShareWritesTheScreenshotAndSharesIt()
	{
		Load("SceneKohaneRoom");
		var button = Room.ShareButton.GetComponent<RectTransform>();
		var at = button.anchoredPosition;
		Room.OnClickShareButton();
		Engine.StepSeconds(0.5f);
		var image = Path.Combine(Application.persistentDataPath, "image.png");
		// After 0.5 s a non-empty image.png exists, its path was handed to SocialConnector, and
		// the share button is back at its anchored position.
		Assert.True(new FileInfo(image).Length > 0);
		Assert.Equal(image, SocialConnector.LastImagePath);
		Assert.Equal(at, button.anchoredPosition);
	}
}
