// Tests of the account and cloud-save dialogs (ServerConnectionDialogs) and the version-up notice, on SceneTitle as the host builds it.
using System.Collections;
using System.Collections.Generic;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests : GameTest
{
	const string Mail = "kohane@example.com";

	/// <summary>
	/// Found anew on each use, so after a scene load it returns the dialogs of the scene now
	/// loaded.
	/// </summary>
	static ServerConnectionDialogs Dialogs { get { return Object.FindObjectOfType<ServerConnectionDialogs>(); } }
	static GameObject D(string name) { return GameObject.Find(name); }

	static void Type(string dialog, string form, string text)
	{
		// Sets the field's text directly under the dialog's "Window" child, so the handler reads
		// the value as if it had been typed.
		D(dialog).transform.FindChild("Window/" + form).GetComponent<InputField>().text = text;
	}

	// UiPopUpDialog parks a hidden dialog at (10000, 10000) and brings it back on Show.
	static bool Shown(string dialog) { return D(dialog).GetComponent<RectTransform>().anchoredPosition.x < 10000f; }

	/// <summary>
	/// The tests expect "ID: " followed by the address while logged in, and an empty string once
	/// logged out.
	/// </summary>
	static string Label { get { return D("UserIdLabel").GetComponent<Text>().text; } }

	static void SignUp(string mail)
	{
		Type("DialogSignup", "MailForm", mail);
		// With an address the tests expect DialogSuccessConnection, and with an empty one
		// DialogFailConnection.
		Dialogs.OnClickSignupDialogSendButton(D("DialogSignup"));
	}

	static void LogIn(string mail, string password)
	{
		Type("DialogLogin", "MailForm", mail);
		Type("DialogLogin", "PasswordForm", password);
		// After a sign-up or a password reset, the tests expect the next log-in's password to be
		// accepted: "pw1" after sign-up, "pw2" after a reset.
		Dialogs.OnClickLoginDialogLoginButton(D("DialogLogin"));
	}

	// The newest save object of the logged-in user on the server.
	static NCMBObject ServerSave()
	{
		NCMBObject found = null;
		var query = new NCMBQuery<NCMBObject>("Kohane2PersonalSave");
		query.Limit = 1;
		query.OrderByDescending("updateDate");
		// Takes the first of at most one result, or null when the user has no save yet.
		query.FindAsync((List<NCMBObject> list, NCMBException e) => { found = list.Count > 0 ? list[0] : null; });
		// One frame lets the query's callback run, so found is set before it is returned.
		Engine.Step();
		return found;
	}

	static void SaveLocalProgress()
	{
		SaveManager.saveCoinCount(1234);
		SaveManager.saveGetCostume(5);
		SaveManager.saveGetItemKind(3, 1);
		SaveManager.saveGetUpTDrink();
		// The upload tests read these back from the server: coins 1234, costume 5, treasure kind 3
		// index 1, one upper drink and rank A on stage 2.
		SaveManager.saveStageRecord(2, new StagePlayRecord { time = 12.5f, totalScore = 800, rank = StagePlayRecord.Rank.A });
	}

	// A user whose first log-in uploaded coins 1234 etc., then a different local save, then a second log-in.
	void UploadThenLogInAgainWith(int localCoins)
	{
		Load("SceneTitle");
		SaveLocalProgress();
		SignUp(Mail);
		LogIn(Mail, "pw1");
		// Logging out and then changing coins, costumes and the stage 2 rank leaves the device
		// save different from the uploaded one, so the second log-in finds a conflicting server
		// save.
		Dialogs.OnClickLogoutButton(D("DialogSetting"));
		SaveManager.deletAllGetCostume();
		SaveManager.saveCoinCount(localCoins);
		SaveManager.saveStageRecord(2, new StagePlayRecord { rank = StagePlayRecord.Rank.D });
		LogIn(Mail, "pw1");
	}

	[Fact]
	public void SignUpThenLogIn_ShowsTheUser()
	{
		Load("SceneTitle");
		SignUp(Mail);
		Assert.True(Shown("DialogSuccessConnection"));
		LogIn(Mail, "pw1");
		Assert.Equal("ID: " + Mail, Label);
		Assert.NotNull(D("TopLoginedWindow"));
		// With no save on the server, the first log-in uploads the local save without asking which
		// one to keep.
		Assert.False(Shown("DialogChooseSaveData"));
	}

	[Fact]
	public void WrongPasswordOrEmptyMail_Fails()
	{
		Load("SceneTitle");
		SignUp(Mail);
		LogIn(Mail, "pw1");
		Dialogs.OnClickLogoutButton(D("DialogSetting"));
		LogIn(Mail, "wrong");
		Assert.True(Shown("DialogFailConnection"));
		Assert.False(ServerSynchronizer.IsLogin());
		Assert.Equal("", Label);
		Assert.Null(D("TopLoginedWindow"));

		// closed with its OK button, then a sign-up with no address
		D("DialogFailConnection").GetComponent<UiPopUpDialog>().Hide();
		// 0.4 s lets Hide finish moving the dialog back to its parked position.
		Engine.StepSeconds(0.4f);
		Assert.False(Shown("DialogFailConnection"));
		SignUp("");
		Assert.True(Shown("DialogFailConnection"));
	}

	[Fact]
	public void FirstLogIn_UploadsTheLocalSave()
	{
		Load("SceneTitle");
		SaveLocalProgress();
		SignUp(Mail);
		LogIn(Mail, "pw1");

		var save = ServerSave();
		Assert.Equal(1234L, save["coin"]);
		// The costume array is indexed by costume number: 5 was saved and 6 was not.
		Assert.Equal(true, ((ArrayList)save["costume"])[5]);
		Assert.Equal(false, ((ArrayList)save["costume"])[6]);
		// The treasure field is an array of arrays: outer index 3 is the kind and inner index 1
		// the item.
		Assert.Equal(true, ((ArrayList)((ArrayList)save["treasure"])[3])[1]);
		Assert.Equal(1L, save["itemUpperTDrink"]);
		// Each highScore entry is a string that StagePlayRecord.fromSaveDataString parses back
		// into a record.
		Assert.Equal(StagePlayRecord.Rank.A, StagePlayRecord.fromSaveDataString((string)((ArrayList)save["highScore"])[2]).rank);
	}

	[Fact]
	public void LogInWithServerSave_ChooseServer_RestoresIt()
	{
		UploadThenLogInAgainWith(10);
		Assert.True(Shown("DialogChooseSaveData"));

		Dialogs.OnClickChooseSaveDialogServerButton(D("DialogChooseSaveData"));
		// the server answers the query on the next frame
		Engine.Step();
		// The device coins go from 10 back to the uploaded 1234.
		Assert.Equal(1234, SaveManager.loadCoinCount());
		Assert.True(SaveManager.loadGetCostume(5));
		Assert.Equal(StagePlayRecord.Rank.A, SaveManager.loadStageRecord(2).rank);
		Assert.True(Shown("DialogSuccessConnectionCommon"));
	}

	[Fact]
	public void LogInWithServerSave_ChooseTerminal_UploadsTheLocalSave()
	{
		UploadThenLogInAgainWith(10);
		Dialogs.OnClickChooseSaveDialogTerminalButton(D("DialogChooseSaveData"));
		// Choosing the device replaces the server's 1234 coins with the local 10, and costume 5 is
		// now false because costumes were cleared.
		Assert.Equal(10L, ServerSave()["coin"]);
		Assert.Equal(false, ((ArrayList)ServerSave()["costume"])[5]);
		Assert.True(Shown("DialogSuccessServerSave"));
	}

	[Fact]
	public void SaveAfterGoal_UpdatesServerOnlyWhenLoggedIn()
	{
		Load("SceneTitle");
		SignUp(Mail);
		LogIn(Mail, "pw1");
		SaveManager.addCoinCount(300);
		SaveManager.saveStageRecord(5, new StagePlayRecord { time = 3.25f, rank = StagePlayRecord.Rank.S });
		ServerSynchronizer.Save();
		Assert.Equal(300L, ServerSave()["coin"]);
		Assert.Equal(StagePlayRecord.Rank.S, StagePlayRecord.fromSaveDataString((string)((ArrayList)ServerSave()["highScore"])[5]).rank);

		Dialogs.OnClickLogoutButton(D("DialogSetting"));
		SaveManager.addCoinCount(50);
		// Local coins are now 350, but logged out, Save does not reach the server.
		ServerSynchronizer.Save();
		// Logs in again only so that ServerSave's query runs as this user; the server must still
		// hold 300.
		ServerSynchronizer.Login(Mail, "pw1", _ => { });
		Assert.Equal(300L, ServerSave()["coin"]);
	}

	[Fact]
	public void PasswordReset_NextLogInSetsThePassword()
	{
		Load("SceneTitle");
		SignUp(Mail);
		LogIn(Mail, "pw1");
		Dialogs.OnClickLogoutButton(D("DialogSetting"));
		Assert.Equal("", Label);

		Type("DialogResetPassword", "MailForm", Mail);
		Dialogs.OnClickResetPasswordDialogSendButton(D("DialogResetPassword"));
		Assert.True(Shown("DialogSuccessConnection"));
		LogIn(Mail, "pw2");
		Assert.Equal("ID: " + Mail, Label);
	}

	[Fact]
	public void DeleteAccount_LogsOutAndTheOldPasswordFails()
	{
		Load("SceneTitle");
		SignUp(Mail);
		LogIn(Mail, "pw1");
		// Deleting the account also logs out, which empties the label.
		Dialogs.OnClickRequestDeleteAccountButton(D("DialogDeleteAccount"));
		Assert.False(ServerSynchronizer.IsLogin());
		Assert.Equal("", Label);

		LogIn(Mail, "pw1");
		Assert.False(ServerSynchronizer.IsLogin());
		Assert.True(Shown("DialogFailConnection"));
	}

	[Fact]
	public void VersionUpNotice_ShownOnceAfterThreeSeconds()
	{
		Load("SceneTitle");
		// At 2.5 s the notice is not yet up; at 3.1 s it is.
		Engine.StepSeconds(2.5f);
		Assert.False(Shown("PopupDialog"));
		Engine.StepSeconds(0.6f);
		Assert.True(Shown("PopupDialog"));

		Object.FindObjectOfType<VersionUpNoticeDialog>().CloseNotice();
		// 1.2 s lets the close finish, after which the notice object no longer exists.
		Engine.StepSeconds(1.2f);
		Assert.Null(D("VersionUpNoticeDialog"));

		Load("SceneTitle");
		// Right after the title is loaded again, no notice object exists.
		Assert.Null(D("VersionUpNoticeDialog"));
	}
}
