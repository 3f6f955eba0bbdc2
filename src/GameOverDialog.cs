/*
 * Drives the game-over panel, which is parked at x -1136 when hidden. Show slides it in and fires
 * its "In" animation, and a separate animator plays the telop. A voice is chosen from the player's
 * cause of death. The buttonVungle object is shown only when the device reports a network
 * connection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GameOverDialog : MonoBehaviour
{
	[SerializeField] GameObject buttonVungle;


	RectTransform rt;
	AudioSource audioSouce;

	[SerializeField] AudioClip voiceGameOverKohaneSorry;
	[SerializeField] AudioClip voiceGameOverByTimeUp;
	[SerializeField] AudioClip voiceGameOverByFall;
	[SerializeField] AudioClip voiceGameOverBySkullPanel;

	[SerializeField] PlayerControl kohane;

	Animator gameOverDialogTelopAnimator;

	public GameObject gameOverDialogTelop;

	void Start()
	{
		rt = GetComponent<RectTransform>();
		audioSouce = GetComponent<AudioSource>();
		Hide();
	}


	public void Show()
	{
		// Show or Hide can run before Start has cached rt, so it is fetched here while still null.
		if (rt == null) {
			rt = GetComponent<RectTransform>();
		}
		rt.anchoredPosition = new Vector2(0, 0);
		GetComponent<Animator>().SetTrigger("In");
	}

	// Call ScorePopup animation, which is set as GameOverDialogTelop
	public void ShowGameOverDialogTelop()
	{
		gameOverDialogTelopAnimator = gameOverDialogTelop.GetComponent<Animator>();
		gameOverDialogTelopAnimator.SetTrigger ("telop_start");
	}

	public void Hide()
	{	
		if (rt == null) {
			rt = GetComponent<RectTransform>();
		}
		rt.anchoredPosition = new Vector2(-1136, 0);
	}

	public void CallGameOverVoice()
	{
		// Any other cause of death plays no voice.
		switch(kohane.causeOfDeath)
		{
		case PlayerControl.CauseOfDeath.Fall:
			audioSouce.clip = voiceGameOverByFall;
			audioSouce.Play();
			break;

		case PlayerControl.CauseOfDeath.SkullPanel:
			audioSouce.clip = voiceGameOverBySkullPanel;
			audioSouce.Play();
			break;

		case PlayerControl.CauseOfDeath.TimeUp:
			StartCoroutine(CallGameOverVoiceTimeUp());
			break;
		}
	}

	IEnumerator CallGameOverVoiceTimeUp()
	{
		audioSouce.clip = voiceGameOverKohaneSorry;
		audioSouce.Play();
		// The second clip replaces the first on the same AudioSource, so this wait lets the first
		// clip play before it is cut off.
		yield return new WaitForSeconds(1.876f);
		audioSouce.clip = voiceGameOverByTimeUp;
		audioSouce.Play();
	}

	public void ShowButtonsByNetworkState()
	{
		switch(Application.internetReachability)
		{
		case NetworkReachability.NotReachable:
			buttonVungle.SetActive(false);
			break;
			
		case NetworkReachability.ReachableViaCarrierDataNetwork:
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			buttonVungle.SetActive(true);
			break;
		// Any other reachability value hides the button, the same as NotReachable.
		default:
			buttonVungle.SetActive(false);
			break;
		}
	}
}
