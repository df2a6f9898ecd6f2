/*
 * Flattens position onto z = 0 after each frame's updates, keeping play 2D.
 */
using UnityEngine;

public class Restrict2dMovement : MonoBehaviour {

	void LateUpdate () {
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	}
}
