/*
 * Occasionally spawns a random meteor prefab while fewer than maxMeteors exist, parents it here
 * and tells every WarningManager-tagged object about it.
 */
using UnityEngine;

public class MeteorManager : MonoBehaviour {
	
	public GameObject[] meteorPrefabs;

	public int maxMeteors = 100;

	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		// Integer Random.Range(1,100) returns 1 to 99, so there is about a 1-in-99 chance each
		// physics step.
		if(Random.Range(1,100) <= 1 && GameObject.FindGameObjectsWithTag("Meteor").Length < maxMeteors) {
			GameObject toSpawn = meteorPrefabs[Random.Range(0, meteorPrefabs.Length)];
			GameObject toWatch = (GameObject)Instantiate(toSpawn, new Vector3(Random.Range(-200, 200), Random.Range(-200, 200), 0), Quaternion.identity);
			toWatch.transform.parent = transform;
			foreach(GameObject g in GameObject.FindGameObjectsWithTag("WarningManager")) {
				g.GetComponent<WarningManager>().MeteorSpawned(toWatch.GetComponent<Meteor>());
			}
		}
	}
}
