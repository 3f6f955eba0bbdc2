/*
 * Scene controller for play. It picks a sky texture by stage and pauses or resumes by setting
 * Time.timeScale. It loads other scenes asynchronously: retry, next stage, world and treasure box.
 * It also spends saved coins on a continue, captures and shares a screenshot, and destroys the
 * pause and game-over UI at the goal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;


public class SceneHopping : MonoBehaviour
{
	private bool isPause;
	public PauseDialog pauseDialog;

	public GameObject skyBg;
	MeshRenderer skyBgrendara;
	public Texture[] skyBgTexture;

	GameMain gameMain;
	LottelyTreasure lottelyTreasure;

	[SerializeField]
	GameObject shareButton;

	[SerializeField]
	GameObject gameoverDialog;

	[SerializeField]
	GameObject pauseButton;

	VungleCommon vungleCommon;
	public GameObject NoEnoughCoinInfo;

	void Start()
	{
		vungleCommon = FindObjectOfType<VungleCommon>();
		Vungle.init ("YOUR_ANDROID_APP_ID", "YOUR_IOS_APP_ID", "YOUR_WINDOWS_APP_ID");
		vungleCommon.initializeEventHandlers ();
		int stage = SaveManager.loadSelectedStageNumber ();
		int skyTextureIndex = 0;
		// Stages 1 to 10 use texture 0, 11 to 20 texture 1, and 21 to 30 texture 2; any other
		// number, including 0, falls back to 0. Stage 15 gives index 1.
		if (stage > 0 && stage < 11) {
			skyTextureIndex = 0;
		} else if (stage > 10 && stage < 21) {
			skyTextureIndex = 1;
		} else if (stage > 20 && stage < 31) {
			skyTextureIndex = 2;
		} else {
			skyTextureIndex = 0;
		}
		skyBgrendara = skyBg.GetComponent<MeshRenderer> ();
		skyBgrendara.material.mainTexture = skyBgTexture[skyTextureIndex];
		isPause = false;

		gameMain = FindObjectOfType<GameMain>();
		lottelyTreasure = GetComponent<LottelyTreasure> ();
		NoEnoughCoinInfo.SetActive (false);
	}

	public void OnClickBackButton()
	{
		Application.LoadLevel("SceneDebugRoom");
	}

	public void OnClickRetryButton()
	{
		StartCoroutine("LoadScenePlay");
	}

	public void OnClickOKButton()
	{
		lottelyTreasure.LottlyManager ();
		StartCoroutine(LoadSceneTreasureBox());
	}

	IEnumerator LoadSceneTreasureBox(){
		NowLoadingSimple.Show ();
		AsyncOperation asyncState = Application.LoadLevelAsync("SceneTreasureBox");
		asyncState.allowSceneActivation = false;

		// Activation stays off until loading reaches 0.9, and then one more second passes before
		// the scene switches.
		while(asyncState.progress < 0.9f) {
			yield return null;
		}

		yield return new WaitForSeconds(1.0f);
		asyncState.allowSceneActivation = true;
		yield return asyncState;
	}

	public void OnClickContinueButton500Coin()
	{
		int coinCount = SaveManager.loadCoinCount();
		// A continue needs at least 1000 saved coins. The coins are deducted after Continue and
		// then saved through ServerSynchronizer; otherwise the not-enough-coin info appears.
		if (coinCount >= 1000) {
			gameMain.Continue();
			SaveManager.subCoinCount (1000);
			ServerSynchronizer.Save();
		} else {
			NoEnoughCoinInfo.SetActive(true);
		}
	}

	public void OnClickContinueNotEnoughCoinButton()
	{
		NoEnoughCoinInfo.SetActive (false);
	}

	public void OnClickContinueButton()
	{	
		gameMain.Continue();
	}

	public void OnClickReturnWorldButton()
	{	
		StartCoroutine (LoadSceneWorld ());

	}

	public void OnClickNextStageButton()
	{
		// Index i holds the map name for stage i + 1.
		string[] mapData = new string[10];
		mapData[0] = "mapData1";
		mapData[1] = "mapData2";
		mapData[2] = "mapData3";
		mapData[3] = "mapData4";
		mapData[4] = "mapData5";
		mapData[5] = "mapData6";
		mapData[6] = "mapData7";
		mapData[7] = "mapData8";
		mapData[8] = "mapData9";
		mapData[9] = "mapData10";

		int nextStageNumber = SaveManager.loadSelectedStageNumber();
		nextStageNumber++;
		// Clamped to 1..10 so the index nextStageNumber - 1 stays within 0..9; from stage 10, the
		// next stage is 10 again.
		if (nextStageNumber <= 0) {
			nextStageNumber = 1;
		} else if (nextStageNumber > 10) {
			nextStageNumber = 10;
		}

		// Both the map name and the number are saved before loading, because StagePanelRoot reads
		// them in the new scene.
		SaveManager.saveSelectedStage(mapData[nextStageNumber - 1]);
		SaveManager.saveSelectedStageNumber(nextStageNumber);
		StartCoroutine("LoadScenePlay");
	}

	public void OnClickGamePauseButton()
	{
		if (!isPause) {
			pauseDialog.Show ();
			PauseGame ();
		}
	}

	public void PauseGame()
	{
		// Freezes scaled time for the whole game, including WaitForSeconds, so UnpauseGame must
		// run before any load coroutine here.
		Time.timeScale = 0.0f;
		isPause = true;
	}

	public void UnpauseGame()
	{
		Time.timeScale = 1.0f;
		isPause = false;
	}

	IEnumerator LoadScenePlay()
	{
		// Waits one second of scaled time before loading starts; no loading screen is shown on
		// this path.
		yield return new WaitForSeconds(1.0f);
		AsyncOperation asyncState = Application.LoadLevelAsync("ScenePlayingGame");
		asyncState.allowSceneActivation = false;

		while(asyncState.progress < 0.9f) {
			yield return null;
		}

		yield return new WaitForSeconds(2.0f);
		asyncState.allowSceneActivation = true;

		yield return asyncState;
	}

	IEnumerator LoadSceneWorld()
	{
		NowLoadingSimple.Show();
		AsyncOperation asyncState = Application.LoadLevelAsync("SceneWorld");
		asyncState.allowSceneActivation = false;

		while(asyncState.progress < 0.9f) {
			yield return new WaitForSeconds(0f);
		}

		yield return new WaitForSeconds(2.0f);
		asyncState.allowSceneActivation = true;
		NowLoadingSimple.Hide();

		yield return asyncState;
	}

	public void OnClickShareButton()
	{
		StartCoroutine(Share());
	}

	public void OnGoal ()
	{
		// After this, pauseDialog and the other two references point at destroyed objects and can
		// no longer be used.
		Destroy(pauseDialog.gameObject);
		Destroy (gameoverDialog.gameObject);
		Destroy (pauseButton.gameObject);
	}

	IEnumerator Share()
	{
		string fileName = "image.png";
		string imagePath = Application.persistentDataPath + "/" + fileName;

		RectTransform shareButtonRectTransform = shareButton.GetComponent<RectTransform>();
		Vector2 sharedButtonOriginPosition = shareButtonRectTransform.anchoredPosition;
		// The share button is moved off-screen for the frame being captured, so it does not appear
		// in the image, and is then put back.
		shareButtonRectTransform.anchoredPosition = new Vector2(-1136, 0);

		yield return new WaitForEndOfFrame();
		// An earlier share's file is removed first, so the poll below waits for this capture. A
		// phone writes a bare name under persistentDataPath; other platforms need the full path.
		System.IO.File.Delete(imagePath);
		Application.CaptureScreenshot(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ? fileName : imagePath);

		shareButtonRectTransform.anchoredPosition = sharedButtonOriginPosition;

		NowLoadingSimple.Show();

		// Polls every 0.1 seconds until the capture file exists and has content before sharing it.
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			System.IO.FileInfo fi = new System.IO.FileInfo(imagePath);
			if (fi != null && fi.Exists && fi.Length > 0) break;
		}

		string url = "https://play.google.com/store/apps/details?id=com.example.hoppinggame";

        
		// Only iPhone and Android share; on other platforms the image is captured but not shared.
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
                SocialConnector.Share("ステージ " + SaveManager.loadSelectedStageNumber() + " クリア！" + " #こはね #ホッピングガールこはねちゃん " , url, imagePath);
			break;
		}

		NowLoadingSimple.Hide();
	}
}
