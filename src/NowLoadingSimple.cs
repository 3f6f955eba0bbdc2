using UnityEngine;


/// <summary>
/// Loading overlay shown while a scene loads or the server answers. It is an object of the current
/// scene, so loading the next scene removes it with the rest.
/// </summary>
public class NowLoadingSimple
{
	private static GameObject overlay;

	public static void Show()
	{
		// A destroyed overlay (from the previous scene) compares equal to null, so a new one is made.
		if (overlay == null) {
			overlay = new GameObject("NowLoadingSimple");
		}
		overlay.SetActive(true);
	}

	public static void Hide()
	{
		if (overlay != null) {
			overlay.SetActive(false);
		}
	}
}
