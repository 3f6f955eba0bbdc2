/*
 * Pause overlay. Show moves it to the centre, and Hide returns it to the position it had at Start.
 * Each button first unpauses through the scene's SceneHopping, then resumes play, retries, or
 * loads another scene behind a loading screen.
 */
using UnityEngine;
using System.Collections;

public class PauseDialog : MonoBehaviour
{
	RectTransform rt;

	SceneHopping sceneHopping;

	Vector2 defaultPosition = Vector2.zero;

	// Use this for initialization
	void Start()
	{
		rt = GetComponent<RectTransform>();
		sceneHopping = FindObjectOfType<SceneHopping>();

		defaultPosition = rt.anchoredPosition;
		Hide();
	}

	public void Show()
	{	
		rt.anchoredPosition = Vector2.zero;
	}

	public void Hide()
	{
		rt.anchoredPosition = defaultPosition;
	}

	public void OnClickContinueButton()
	{
		Hide();
		sceneHopping.UnpauseGame();
	}

	public void OnClickRetryButton()
	{
		// The unpause comes first because a timeScale of 0 would stall the WaitForSeconds calls
		// inside the load coroutines.
		sceneHopping.UnpauseGame();
		sceneHopping.OnClickRetryButton();
	}

	public void OnClickReturnWorldButton()
	{
		sceneHopping.UnpauseGame();
		StartCoroutine(LoadSceneWorld());
	}

	IEnumerator LoadSceneWorld()
	{
		NowLoadingSimple.Show();
		AsyncOperation asyncState = Application.LoadLevelAsync("SceneWorld");
		// With activation off, loading stops at progress 0.9, so the loop waits for that value.
		// Another 2 seconds pass before the scene is switched in.
		asyncState.allowSceneActivation = false;
		
		while(asyncState.progress < 0.9f) {
			yield return new WaitForSeconds(0f);
		}
		
		yield return new WaitForSeconds(2.0f);
		asyncState.allowSceneActivation = true;
		NowLoadingSimple.Hide();
		
		yield return asyncState;
	}

	public void OnClickDebugGroomParameterButton()
	{
		sceneHopping.UnpauseGame();
		StartCoroutine (LoadSceneDebugGroomParameter ());
	}

	IEnumerator LoadSceneDebugGroomParameter()
	{
		NowLoadingSimple.Show();
		AsyncOperation asyncState = Application.LoadLevelAsync("SceneDebugRoomGroomParameter");
		asyncState.allowSceneActivation = false;
		
		while(asyncState.progress < 0.9f) {
			yield return null;
		}
		
		yield return new WaitForSeconds(1.0f);
		asyncState.allowSceneActivation = true;
		NowLoadingSimple.Hide();
		
		yield return asyncState;
	}
}
