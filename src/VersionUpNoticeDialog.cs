/*
 * Shows a popup once per notice version. On start it compares the saved noticed version with
 * NOTICE_VERSION and removes itself if they match; otherwise it shows the child "PopupDialog"
 * after three seconds. Closing first records the version, so later starts skip the notice, then
 * hides the dialog and destroys the object a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VersionUpNoticeDialog : MonoBehaviour
{
    private static readonly string NOTICE_VERSION = "1.1.0";

    // Use this for initialization
    void Start()
    {
        if(SaveManager.loadNoticedVersionNumber() == NOTICE_VERSION)
        {
            Destroy(this.gameObject);
            return;
        }
        StartCoroutine("OpenNotice");
    }

    IEnumerator OpenNotice()
    {
        yield return new WaitForSeconds(3.0f);
        UiPopUpDialog dialog = transform.FindChild("PopupDialog").gameObject.GetComponent<UiPopUpDialog>();
        dialog.Show();
    }

    public void CloseNotice()
    {
        SaveManager.saveNoticedVersionNumber(NOTICE_VERSION);
        StartCoroutine("RealCloseNotice");
    }

    IEnumerator RealCloseNotice()
    {
        UiPopUpDialog dialog = transform.FindChild("PopupDialog").gameObject.GetComponent<UiPopUpDialog>();
        dialog.Hide();
        // The one-second wait lets the hide run before the whole object, dialog included, is
        // destroyed.
        yield return new WaitForSeconds(1.0f);
        Destroy(this.gameObject);
    }
}
