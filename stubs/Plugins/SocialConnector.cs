// Stand-in for the SocialConnector share plugin: logs what would be shared and keeps the last share.
using UnityEngine;

public static class SocialConnector
{
	public static string LastText, LastUrl, LastImagePath;

	public static void Share(string text, string url, string imagePath)
	{
		LastText = text;
		LastUrl = url;
		LastImagePath = imagePath;
		Debug.Log("SocialConnector.Share: " + text + " " + url + " " + imagePath);
	}
}
