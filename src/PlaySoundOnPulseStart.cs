/*
 * Plays the attached AudioSource each time ReceivePulse is called.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlaySoundOnPulseStart : MonoBehaviour {

	public void ReceivePulse () {
		audio.Play();
	}
}
