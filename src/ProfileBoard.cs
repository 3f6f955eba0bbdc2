/*
 * Slides one character's picture and sample-voice button in or out by firing In and Out triggers
 * on their Animators; the close button hands control back to the linked ProfileCharacter.
 */
using UnityEngine;

public class ProfileBoard : MonoBehaviour
{
	//
	// フィールド
	//
	private GameObject board;
	
	private GameObject voice;
	
	public ProfileCharacter targetCharacter;
	
	//
	// Unityイベント
	//
	void Start()
	{
		board = this.transform.FindChild("Pict").gameObject;
		voice = this.transform.FindChild("SampleVoiceButton").gameObject;
	}

	//
	// public関数
	//
	public void Show()
	{
		board.GetComponent<Animator>().SetTrigger("In");
		
		voice.GetComponent<Animator>().SetTrigger("In");
	}
	
	public void Hide()
	{
		board.GetComponent<Animator>().SetTrigger("Out");
		
		voice.GetComponent<Animator>().SetTrigger("Out");
	}

	//
	// UIイベント
	//
	public void OnClickClose()
	{
		targetCharacter.Back();
	}
}
