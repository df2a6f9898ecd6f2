/*
 * Turns this object to face the target each physics step, idling while unset.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

	public GameObject target;

	void FixedUpdate () {
		if(target == null) {
			return;
		}
		transform.LookAt(target.transform);
	}
}
