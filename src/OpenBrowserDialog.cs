/*
 * Asks before leaving the app for a web page. The dialog object stays active so SceneCredit can
 * find it by name; Show opens its window for an address, Yes opens the address and closes the
 * window, No only closes it.
 */
using UnityEngine;

public class OpenBrowserDialog : MonoBehaviour
{
    [SerializeField]
    private GameObject window;

    private string url;

    public void Show(string url)
    {
        this.url = url;
        window.SetActive(true);
    }

    public void OnClickYesButton()
    {
        Application.OpenURL(url);
        window.SetActive(false);
    }

    public void OnClickNoButton()
    {
        window.SetActive(false);
    }
}
