/*
 * Plays character voice lines through one AudioSource. Each public method puts its clip on the
 * source and calls Play. A new line therefore replaces whichever voice is currently sounding.
 * Start must run first to fetch the source.
 */
using UnityEngine;

public class KohaneVoiceManager : MonoBehaviour {
	AudioSource audioSource;
	public AudioClip[] voiceJump;
	public AudioClip[] voiceForcedlyFall;
	public AudioClip voiceFinishPose;
	public AudioClip voiceNewRecord;
	public AudioClip voicePanelNegative;
	public AudioClip voicePowerUp;
	public AudioClip voiceDash;
	public AudioClip voiceReadyGo;
	public AudioClip voicePanelSkull;
	public AudioClip voiceArrow;
	public AudioClip voiceArrowRandom;
	public AudioClip voiceIce;
	public AudioClip voiceLifeUp;
	public AudioClip voice;


	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Plays nothing; voiceJump is not used by any method here.
	/// </summary>
	public void Jump(){
	}
	public void ForcedlyFall(){
		// Random.Range with integer bounds excludes the upper bound, so any index of the array can
		// come up. An empty array yields index 0 and throws.
		audioSource.clip = voiceForcedlyFall[Random.Range(0, voiceForcedlyFall.Length)];
		audioSource.Play();
	}
	public void FinishPose(){
		audioSource.clip = voiceFinishPose;
		audioSource.Play();
	}
	public void NewRecord(){
		audioSource.clip = voiceNewRecord;
		audioSource.Play();
	}
	public void PanelNegative(){
		audioSource.clip = voicePanelNegative;
		audioSource.Play();
	}
	public void PowerUp(){
		audioSource.clip = voicePowerUp;
		audioSource.Play();
	}
	public void Dash(){
		audioSource.clip = voiceDash;
		audioSource.Play();
	}
	public void ReadyGo(){
		audioSource.clip = voiceReadyGo;
		audioSource.Play();
	}
	public void PanelSkull(){
		audioSource.clip = voicePanelSkull;
		audioSource.Play();
	}
	public void Arrow(){
		audioSource.clip = voiceArrow;
		audioSource.Play();
	}
	public void ArrowRandom(){
		audioSource.clip = voiceArrowRandom;
		audioSource.Play();
	}
	public void PanelIce(){
		audioSource.clip = voiceIce;
		audioSource.Play();
	}
	public void PanelLifeUp(){
		audioSource.clip = voiceLifeUp;
		audioSource.Play();
	}
}
