/*
 * Plays a sound effect for the kind of panel the character lands on. One AudioSource is shared by
 * every sound. Each Jump call swaps its clip according to Panel.KIND and restarts playback, which
 * cuts off any sound already playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class KohaneSeSpeaker : MonoBehaviour {
	AudioSource audioSource;

	public AudioClip seNormalJump;
	public AudioClip seArrow;
	public AudioClip seFall1;
	public AudioClip seFall2;
	public AudioClip seLifeUp;
	public AudioClip seCoin;
	public AudioClip sePowerUp;
	public AudioClip sePowerDown;
	public AudioClip seBroom;
	public AudioClip sePanelSkull;
	public AudioClip sePanelIce;
	public AudioClip sePlatinumCoin;
	public AudioClip seAddForce;

	/// <summary>
	/// Not read or filled anywhere in this class.
	/// </summary>
	public Dictionary<Panel.KIND, AudioClip> ses;

	void Start () {
		audioSource = GetComponent<AudioSource>();
		// Gives the source a default clip before the first Jump call.
		audioSource.clip = seNormalJump;
	}

	public void Jump(Panel.KIND panelKind){
		// Every case leaves this at zero, so each call plays immediately.
		float delaySec = 0;
		switch (panelKind) {
		case Panel.KIND.NORMAL:
			audioSource.clip = seNormalJump;
			break;
		case Panel.KIND.JUMP_UP:
			audioSource.clip = sePowerUp;
			break;
		case Panel.KIND.JUMP_DOWN:
			audioSource.clip = sePowerDown;
			break;
		case Panel.KIND.SPEED_UP:
			audioSource.clip = sePowerUp;
			break;
		case Panel.KIND.SPEED_DOWN:
			audioSource.clip = sePowerDown;
			break;
		// Single-arrow panels, including the random one, share one clip, while the four double
		// arrows share seAddForce below.
		case Panel.KIND.ARROW_RANDOM:
		case Panel.KIND.ARROW_LEFT:
		case Panel.KIND.ARROW_UP:
		case Panel.KIND.ARROW_DOWN:
		case Panel.KIND.ARROW_RIGHT:
			audioSource.clip = seArrow;
			break;
		// These four values are not adjacent in Panel.KIND, which is why they are listed by name
		// rather than as a range.
		case Panel.KIND.ARROW_DOUBLE_UP:
		case Panel.KIND.ARROW_DOUBLE_RIGHT:
		case Panel.KIND.ARROW_DOUBLE_DOWN:
		case Panel.KIND.ARROW_DOUBLE_LEFT:
			audioSource.clip = seAddForce;
			break;
		case Panel.KIND.TIME_UP:
			audioSource.clip = sePowerUp;
			break;
		case Panel.KIND.TIME_DOWN:
			audioSource.clip = sePowerDown;
			break;
		case Panel.KIND.LIFE:
			audioSource.clip = seLifeUp;
			break;
		case Panel.KIND.DOKURO:
			audioSource.clip = sePanelSkull;
			break;
		case Panel.KIND.Ice:
			audioSource.clip = sePanelIce;
			break;
		case Panel.KIND.COIN:
			audioSource.clip = seCoin;
			break;
		case Panel.KIND.LV_UP:
			audioSource.clip = sePowerUp;
			break;
		case Panel.KIND.MIDIUM_BOSS:
		case Panel.KIND.BIG_BOSS:
			audioSource.clip = seNormalJump;
			break;
		case Panel.KIND.BROOM:
			audioSource.clip = seBroom;
			break;
		case Panel.KIND.RETURN:
			audioSource.clip = seArrow;
			break;
		case Panel.KIND.PLATINM_COIN:
			audioSource.clip = sePlatinumCoin;
			break;
		case Panel.KIND.START:
		case Panel.KIND.GOAL:
			audioSource.clip = seNormalJump;
			break;
		case Panel.KIND.PITFALL:
			audioSource.clip = seFall1;
			delaySec = 0.0f;
			break;
		case Panel.KIND.BLANK:
			audioSource.clip = seFall2;
			delaySec = 0.0f;
			break;
		default:
			audioSource.clip = seNormalJump;
			break;
		}
		// PlayDelayed restarts the source from the start of the newly assigned clip even if it was
		// already playing.
		audioSource.PlayDelayed(delaySec);
	}
}
