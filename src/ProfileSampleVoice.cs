/*
 * Plays a random clip from voices through this object's AudioSource on each button click.
 */
using UnityEngine;

public class ProfileSampleVoice : MonoBehaviour {

    public AudioClip[] voices;

    public void OnClickSampleVoiceButton() {
        AudioSource source = GetComponent<AudioSource>();
        int voiceCount = voices.Length;
        if (voiceCount > 0) {
            // The int overload excludes its maximum, so 3 clips give n of 0, 1 or 2.
            int n = Random.Range(0, voiceCount);
            source.clip = voices[n];
            source.Play();
        }
    }	
}
