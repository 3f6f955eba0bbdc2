/*
 * Tutorial window. SceneOption opens it; its close button hides it again.
 */
using UnityEngine;

public class TutorialWindow : MonoBehaviour
{
	public void Open(bool isFirst)
	{
		gameObject.SetActive(true);
	}

	public void OnClickCloseButton()
	{
		gameObject.SetActive(false);
	}
}
