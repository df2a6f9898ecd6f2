/*
 * Creates a warning indicator for each newly spawned meteor, linking its Warning and LookAt
 * children so it tracks and points at it.
 */
using UnityEngine;

public class WarningManager : MonoBehaviour {

	public GameObject warningPrefab;

	// Use this for initialization
	void Start () {

	}

	public void MeteorSpawned (Meteor meteor) {
		GameObject warning = (GameObject)Instantiate(warningPrefab, transform.position, Quaternion.identity);
		warning.transform.parent = transform;
		warning.transform.localScale = Vector3.one;
		warning.GetComponentInChildren<Warning>().meteor = meteor;
		warning.GetComponentInChildren<LookAt>().target = meteor.gameObject;
	}
}
