/*
 * Forces a fixed world rotation every physics step, ignoring parent rotation.
 */
using UnityEngine;

public class ButtonPresenter : MonoBehaviour {
	
	void FixedUpdate () {
		transform.rotation = Quaternion.Euler(new Vector3(90, 180, 0));
	}
}
