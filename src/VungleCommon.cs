/*
 * Plays a rewarded video and credits coins when it finishes. The button handler starts the ad and
 * sets the static VungleStart flag. The finished-event handler adds 500 coins for a completed view,
 * saves to the server and clears the flag, but only when the flag is set, so an ad finish not
 * started from this button grants nothing. Handlers are attached in Start after Vungle.init.
 */
using UnityEngine;


public class VungleCommon : MonoBehaviour
{
    string logTag = "VungleSample-UNITY-";
    private static bool VungleStart = false;

    // Use this for initialization
    void Start()
    {
        Vungle.init("YOUR_ANDROID_APP_ID", "YOUR_IOS_APP_ID", "vungleTest");
        initializeEventHandlers();
    }

    public void initializeEventHandlers()
    {
        Vungle.onAdStartedEvent += () =>
        {
            // The ad is about to start! Be sure to pause your game animation and audio here
            DebugLog("Ad event is starting!  Pause your game  animation or sound here.");
        };

        Vungle.onAdFinishedEvent += (args) =>
        {
            DebugLog("Ad finished - watched time:" + args.TimeWatched + ", total duration:" + args.TotalDuration + ", was call to action clicked:" + args.WasCallToActionClicked + ", is completed view:" + args.IsCompletedView);
            // The flag is static, so it is shared by every instance of this component; clearing it
            // here stops a second finished event from paying out again for the same press.
            if (VungleStart == true)
            {
                // A skipped ad pays nothing.
                if (args.IsCompletedView)
                {
                    SaveManager.addCoinCount(500);
                    ServerSynchronizer.Save();
                }
                VungleStart = false;
            }
        };

        Vungle.adPlayableEvent += delegate(bool adPlayable)
        {
            DebugLog("Ad's playable state has been changed! Now: " + adPlayable);
        };

        Vungle.onLogEvent += delegate(string log)
        {
            DebugLog("Log: " + log);
        };
    }

    void DebugLog(string message)
    {
    }

    void Update()
    {

    }

    public void OnClick500CoinMovieButton()
    {
        Vungle.playAd(false, string.Empty, 6);
        VungleStart = true;
    }
}
