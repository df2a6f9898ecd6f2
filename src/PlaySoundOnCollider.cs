/*
 * Plays a sound when a Meteor collides, using optionalSource if set, else the attached
 * AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlaySoundOnCollider : MonoBehaviour {

	public AudioSource optionalSource;

	void OnCollisionEnter (Collision c) {
		if(c.gameObject.GetComponent<Meteor>() != null) {
			if(optionalSource == null) {
				audio.Play();
			} else {
				optionalSource.Play();
			}
		}
	}
}
