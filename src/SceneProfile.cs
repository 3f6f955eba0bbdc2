/*
 * Goes back to SceneOption by loading it in the background behind a loading indicator and then
 * activating it.
 */
using UnityEngine;
using System.Collections;

public class SceneProfile : MonoBehaviour {

	public void Exit() {
		StartCoroutine(LoadScene("SceneOption"));
	}


	IEnumerator LoadScene(string scene) {
		NowLoadingSimple.Show ();
		AsyncOperation asyncState = Application.LoadLevelAsync(scene);
		asyncState.allowSceneActivation = false;
		// While activation is held back, progress stops at 0.9, so this loop waits for loading to
		// finish. Activation follows a further 0.5 seconds.
		while (asyncState.progress < 0.9f) {
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds(0.5f);
		asyncState.allowSceneActivation = true;
		yield return asyncState;
	}
}
