/*
 * Colours an indicator by how near its meteor is to the parent, and removes itself once the meteor
 * is gone or dead.
 */
using UnityEngine;

public class Warning : MonoBehaviour {

	public Material level1Warning;
	public Material level2Warning;
	public Material level3Warning;

	public Meteor meteor;

	public float level1WarningDistance = 200.0f;
	public float level2WarningDistance = 60.0f;
	public float level3WarningDistance = 30.0f;
	public float tooCloseDistance = 10.0f;

	public bool dead;

	void FixedUpdate () {
		if(meteor == null || meteor.dead) {
			Destroy(gameObject);
			return;
		}
		float dist = Vector3.Distance(meteor.transform.position, transform.parent.position);
		if(dist > level3WarningDistance) {
			renderer.material = null;
		}
		// With defaults, 30 or less gives level 3, 45 gives level 2 and 100 gives level 1.
		if(dist <= level3WarningDistance) {
			renderer.material = level3Warning;
		} else if(dist < level2WarningDistance) {
			renderer.material = level2Warning;
		} else {
			renderer.material = level1Warning;
		}
	}
}
