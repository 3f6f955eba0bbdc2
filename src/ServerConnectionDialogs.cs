/*
 * Button handlers for the account and cloud-save screens, all driving ServerSynchronizer. Most
 * handlers follow one pattern: show the NowLoadingSimple overlay, start an async
 * ServerSynchronizer call, then in its callback hide the overlay and show a success dialog or
 * dialogFailConnection. RefreshViews re-reads the login state to update the user ID label and the
 * logged-in window; handlers call it after any call that may have changed that state. Login
 * continues into LoginedProcess, which checks for an existing server save and then either asks the
 * player which copy to keep or uploads the local data. The GameObject passed to each handler is
 * the dialog that triggered it; it is hidden on success, and its children hold the input fields
 * that are read.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerConnectionDialogs : MonoBehaviour {
    [SerializeField]
    Text userIdLabel;
    [SerializeField]
    UiPopUpDialog dialogNetwork;
    [SerializeField]
    UiPopUpDialog dialogFailConnection;
    [SerializeField]
    UiPopUpDialog dialogSuccessConnection;
    [SerializeField]
    UiPopUpDialog dialogSuccessConnectionCommon;
    [SerializeField]
    UiPopUpDialog dialogSuccessServerSave;
    [SerializeField]
    UiPopUpDialog dialogChooseSaveData;
    [SerializeField]
    UiPopUpDialog dialogSetting;
    [SerializeField]
    GameObject topLoginedWindow;

    /// <summary>
    /// Runs once so the label and the logged-in window match whatever session NCMBUser.CurrentUser
    /// already holds when the scene starts.
    /// </summary>
    private void Start() {
        RefreshViews();
    }

    private void RefreshViews() {
        RefreshUserIdLabel();
        RefreshTopNetworkButton();
    }

    /// <summary>
    /// The label shows "ID: " plus the user name while logged in and is blanked otherwise, so a
    /// stale ID never stays visible after logout.
    /// </summary>
    private void RefreshUserIdLabel() {
        if (ServerSynchronizer.IsLogin()) {
            userIdLabel.text = "ID: " + ServerSynchronizer.GetCurrentUserName();
        } else {
            userIdLabel.text = string.Empty;
        }
    }

    private void RefreshTopNetworkButton() {
        if (ServerSynchronizer.IsLogin()) {
            topLoginedWindow.SetActive(true);
        } else {
            topLoginedWindow.SetActive(false);
        }
    }

    /// <summary>
    /// On success, closes the confirmation dialog and the network dialog before showing the common
    /// success dialog; on failure, views are still refreshed so they match the actual login state.
    /// </summary>
    public void OnClickLogoutButton(GameObject dialog) {
        NowLoadingSimple.Show();
        ServerSynchronizer.Logout((bool success) => {
            if (success) {
                NowLoadingSimple.Hide();
                dialog.GetComponent<UiPopUpDialog>().Hide();
                dialogNetwork.Hide();
                dialogSuccessConnectionCommon.Show();
                this.RefreshViews();
            } else {
                NowLoadingSimple.Hide();
                this.RefreshViews();
                this.dialogFailConnection.Show();
            }
        });
    }

    public void OnClickPrivacyPolicyOpenButton() {
        Application.OpenURL("http://www.studio.example/privacy_policy.html");
    }

    public void OnClickLoginDialogLoginButton(GameObject dialog) {
        NowLoadingSimple.Show();
        // Fields are found by hierarchy path under the dialog, so renaming or moving
        // "Window/MailForm" or "Window/PasswordForm" breaks the lookup and the following
        // GetComponent call.
        InputField mailForm = dialog.transform.FindChild("Window/MailForm").gameObject.GetComponent<InputField>();
        InputField passwordForm = dialog.transform.FindChild("Window/PasswordForm").gameObject.GetComponent<InputField>();
        ServerSynchronizer.Login(mailForm.text, passwordForm.text, (bool success) => {
            if (success) {
                NowLoadingSimple.Hide();
                // Starts the save-data check with a retry count of zero.
                this.LoginedProcess(dialog, 0);
            } else {
                NowLoadingSimple.Hide();
                this.RefreshViews();
                this.dialogFailConnection.Show();
            }
        });
    }

    /// <summary>
    /// Retries HasSaveDataOnServer while the query itself fails. Queries run with tryCount 0
    /// through 5, six in all; a failure at 5 recurses with 6, which takes the logout branch. A
    /// successful query with either answer ends the retries.
    /// </summary>
    private void LoginedProcess(GameObject dialog, int tryCount) {
        if (tryCount > 5) {
            // After repeated query failures the session is closed and the failure dialog is shown
            // whatever the logout result is.
            ServerSynchronizer.Logout((bool logoutSuccess) => {
                NowLoadingSimple.Hide();
                this.RefreshViews();
                this.dialogFailConnection.Show();
            });
        } else {
            ServerSynchronizer.HasSaveDataOnServer((bool has, bool hasConnectSuccess) => {
                if (hasConnectSuccess) {
                    dialog.GetComponent<UiPopUpDialog>().Hide();
                    this.RefreshViews();
                    NowLoadingSimple.Hide();
                    // An existing server save means the player must choose which copy wins;
                    // without one, the local data is uploaded at once as the first server save,
                    // under a fresh loading overlay.
                    if (has) {
                        this.dialogChooseSaveData.Show();
                    } else {
                        NowLoadingSimple.Show();
                        ServerSynchronizer.SetupByLocal((bool setupSuccess) => {
                            if (setupSuccess) {
                                NowLoadingSimple.Hide();
                            } else {
                                NowLoadingSimple.Hide();
                                this.dialogFailConnection.Show();
                            }
                        });
                    }
                } else {
                    this.LoginedProcess(dialog, tryCount + 1);
                }
            });
        }
    }

    /// <summary>
    /// Keeps the server copy: SetupByServer overwrites local SaveManager data with the newest
    /// server record.
    /// </summary>
    public void OnClickChooseSaveDialogServerButton(GameObject dialog) {
        NowLoadingSimple.Show();
        ServerSynchronizer.SetupByServer((bool success) => {
            this.RefreshViews();
            if (success) {
                dialog.GetComponent<UiPopUpDialog>().Hide();
                dialogNetwork.Hide();
                dialogSuccessConnectionCommon.Show();
                NowLoadingSimple.Hide();
            } else {
                NowLoadingSimple.Hide();
                this.dialogFailConnection.Show();
            }
        });
    }

    /// <summary>
    /// Keeps the device copy: SetupByLocal uploads local data over the server record.
    /// </summary>
    public void OnClickChooseSaveDialogTerminalButton(GameObject dialog) {
        NowLoadingSimple.Show();
        ServerSynchronizer.SetupByLocal((bool success) => {
            this.RefreshViews();
            if (success) {
                dialog.GetComponent<UiPopUpDialog>().Hide();
                dialogNetwork.Hide();
                dialogSuccessServerSave.Show();
                NowLoadingSimple.Hide();
            } else {
                NowLoadingSimple.Hide();
                this.dialogFailConnection.Show();
            }
        });
    }

    /// <summary>
    /// Only the mail address is sent; the result dialog is the generic success dialog.
    /// </summary>
    public void OnClickResetPasswordDialogSendButton(GameObject dialog) {
        NowLoadingSimple.Show();
        InputField mailForm = dialog.transform.FindChild("Window/MailForm").gameObject.GetComponent<InputField>();
        ServerSynchronizer.ResetPassword(mailForm.text, (bool success) => {
            if (success) {
                dialog.GetComponent<UiPopUpDialog>().Hide();
                NowLoadingSimple.Hide();
                this.dialogSuccessConnection.Show();
            } else {
                NowLoadingSimple.Hide();
                this.dialogFailConnection.Show();
            }
        });
    }

    /// <summary>
    /// Sends only the address; ServerSynchronizer.Signup requests an authentication mail for it.
    /// </summary>
    public void OnClickSignupDialogSendButton(GameObject dialog) {
        NowLoadingSimple.Show();
        InputField mailForm = dialog.transform.FindChild("Window/MailForm").gameObject.GetComponent<InputField>();
        ServerSynchronizer.Signup(mailForm.text, (bool success) => {
            if (success) {
                dialog.GetComponent<UiPopUpDialog>().Hide();
                NowLoadingSimple.Hide();
                this.dialogSuccessConnection.Show();
            } else {
                NowLoadingSimple.Hide();
                this.dialogFailConnection.Show();
            }
        });
    }

    /// <summary>
    /// After the account is deleted, a logout follows to drop the local session. The settings
    /// dialog is closed whether or not the logout succeeds; the network dialog is closed only when
    /// it does. RefreshViews runs again after the logout so the label reflects it.
    /// </summary>
    public void OnClickRequestDeleteAccountButton(GameObject dialog) {
        NowLoadingSimple.Show();
        ServerSynchronizer.RequestDeleteUserAccount((bool success) => {
            this.RefreshViews();
            if (success) {
                NowLoadingSimple.Hide();
                dialog.GetComponent<UiPopUpDialog>().Hide();
                this.dialogSuccessConnectionCommon.Show();
                ServerSynchronizer.Logout((bool logoutSuccess) => {
                    this.dialogSetting.Hide();
                    if (logoutSuccess) {
                        this.dialogNetwork.Hide();
                    }
                    this.RefreshViews();
                });
            } else {
                NowLoadingSimple.Hide();
                this.dialogFailConnection.Show();
            }
        });
    }

    /// <summary>
    /// Uploads the current local data; on success the network dialog is replaced by the
    /// save-success dialog.
    /// </summary>
    public void OnClickServerSaveButton(GameObject dialog) {
        NowLoadingSimple.Show();
        ServerSynchronizer.Save((bool success) => {
            this.RefreshViews();
            if (success) {
                NowLoadingSimple.Hide();
                dialogNetwork.Hide();
                this.dialogSuccessServerSave.Show();
            } else {
                NowLoadingSimple.Hide();
                this.dialogFailConnection.Show();
            }
        });
    }

    /// <summary>
    /// Triggers an upload and ignores the result.
    /// </summary>
    public void OnClick_TestSaveButton() {
        ServerSynchronizer.Save((bool success) => {
        });
    }
}
