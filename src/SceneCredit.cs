/*
 * Credits screen. Link buttons pass a URL to the OpenBrowserDialog found by object name in Start.
 * The exit button loads SceneOption in the background behind a loading screen, holding activation
 * until loading is nearly done.
 */
using UnityEngine;
using System.Collections;

public class SceneCredit : MonoBehaviour
{
    private OpenBrowserDialog openBrowserDialog;

    // Use this for initialization
    void Start()
    {
        openBrowserDialog = GameObject.Find("OpenBrowserDialog").GetComponent<OpenBrowserDialog>();
    }

    public void OnClickExitButton()
    {
        StartCoroutine(LoadScene("SceneOption"));
    }

    public void OnClickLinkUrlButton(string url)
    {
        openBrowserDialog.Show(url);
    }

    IEnumerator LoadScene(string scene)
    {
        NowLoadingSimple.Show();
        AsyncOperation asyncState = Application.LoadLevelAsync(scene);
        asyncState.allowSceneActivation = false;

        // While allowSceneActivation is false, Unity holds progress at 0.9, so this loop polls
        // every 0.1 s until then and waits half a second more before activating.
        while (asyncState.progress < 0.9f)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.5f);
        asyncState.allowSceneActivation = true;
        yield return asyncState;
    }
}
