/*
 * Plays a switch sound and sets a static flag that CostumeChenge.FixedUpdate polls to swap the
 * model. Separately, it fires one of three pose triggers with a matching voice clip on the object
 * named "Model", chosen by TouchCostumeButton.changePauseLot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePause : MonoBehaviour
{
	GameObject kohaneObject;
	Animator kohaneRoomAnimator;
	/// <summary>
	/// Stays true until CostumeChenge.FixedUpdate rebuilds the model and clears it.
	/// </summary>
	public static bool isCostumeChangeTiming = false;

	//声
	public GameObject voice;
	AudioSource voiceAudioSource;
	public AudioClip[] voiceAudioClip;

	//音
	public GameObject changeSe;
	AudioSource changeSeAudioSource;


	[SerializeField]
	int num;


	void Start()
	{
	}

	public void CostumeChangeTiming()
	{
		isCostumeChangeTiming = true;

		//切り替えSE
		changeSeAudioSource = changeSe.GetComponent<AudioSource>();
		changeSeAudioSource.Play();
	}

	public void ChangePauseKind()
	{
		voiceAudioSource = voice.GetComponent<AudioSource>();

		kohaneObject = GameObject.Find("Model");
		kohaneRoomAnimator = kohaneObject.GetComponent<Animator>();

		// Values outside 0 to 2 do nothing, and clip indices do not follow case order.
		switch( TouchCostumeButton.changePauseLot )
		{
			case 0:
				kohaneRoomAnimator.SetTrigger("change_pause01_trigger");
				voiceAudioSource.clip = voiceAudioClip[2];
				voiceAudioSource.Play();
				break;
			case 1:
				kohaneRoomAnimator.SetTrigger("change_pause02_trigger");
				voiceAudioSource.clip = voiceAudioClip[0];
				voiceAudioSource.PlayDelayed(0.5f);
				break;
			case 2:
				kohaneRoomAnimator.SetTrigger("change_pause03_trigger");
				voiceAudioSource.clip = voiceAudioClip[1];
				voiceAudioSource.Play();
				break;
			default:
				break;
		}
	}
}
