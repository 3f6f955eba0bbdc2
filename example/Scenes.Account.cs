// Host part: builds SceneTitle (the scene SceneOption returns to) with the account dialogs that ServerConnectionDialogs reads and the version-up notice.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void SceneTitle()
	{
		var canvas = Ui("Canvas", null, typeof(Canvas)).transform;

		var dialogs = Obj("ServerConnectionDialogs", canvas, typeof(ServerConnectionDialogs)).GetComponent<ServerConnectionDialogs>();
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
		AccountDialog("DialogSignup", canvas, "MailForm");
		AccountDialog("DialogResetPassword", canvas, "MailForm");
		AccountDialog("DialogDeleteAccount", canvas);

		var notice = Ui("VersionUpNoticeDialog", canvas, typeof(VersionUpNoticeDialog)).transform;
		AccountDialog("PopupDialog", notice);
	}

	// A UiPopUpDialog with its "Window" and the input fields under it.
	static UiPopUpDialog AccountDialog(string name, Transform parent, params string[] forms)
	{
		var dialog = Ui(name, parent, typeof(UiPopUpDialog)).GetComponent<UiPopUpDialog>();
		var window = Ui("Window", dialog.transform);
		Set(dialog, "window", window.GetComponent<RectTransform>());
		foreach (var form in forms) Ui(form, window.transform, typeof(InputField));
		return dialog;
	}
}
