/*
 * Spins about z each physics step by 10/dist degrees; a child 5 units away gives 2 degrees.
 */
using UnityEngine;

public class Orbitor : MonoBehaviour {

	float dist;

	// Use this for initialization
	void Start () {
		dist = Vector3.Distance(transform.position, GetComponentsInChildren<Transform>()[1].position);
	}
	
	void FixedUpdate () {
		transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + new Vector3(0, 0, 10.0f/dist));
	}
}
