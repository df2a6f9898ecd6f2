/*
 * Plays the attached audio when a Meteor object enters this trigger.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlaySoundOnTrigger : MonoBehaviour {
	
	void OnTriggerEnter (Collider c) {
		if(c.gameObject.GetComponent<Meteor>() != null) {
			audio.Play();
		}
	}
}
