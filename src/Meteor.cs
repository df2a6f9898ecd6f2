/*
 * A physics-driven meteor pulled toward every Planet-tagged object and the Sun, which explodes on
 * hitting anything that is not a tile entity; tile entities destroy it themselves.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Meteor : MonoBehaviour {

	public Planet planet;
	public GameObject explosion;

	public bool dead;
	
	// Use this for initialization
	void Start () {
		rigidbody.AddForce(new Vector3(Random.Range(-50, 50), Random.Range(-50, 50), 0));
	}
	
	void FixedUpdate () {
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Planet")) {
			// Pull falls off as 1/(distance+1); at distance 9, size 1 and deltaTime 0.02 the
			// factor is 0.02*7500/10 = 15.
			rigidbody.AddForce(Vector3.Normalize(g.transform.position - transform.position) * Time.deltaTime * 150 * 50 / (Vector3.Distance(transform.position, g.transform.position) + 1) * g.GetComponent<Planet>().planetSize);
		}
		rigidbody.AddForce(Vector3.Normalize(GameObject.FindGameObjectWithTag("Sun").transform.position - transform.position) * Time.deltaTime * 40 * 30 / (Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Sun").transform.position) + 1));
		transform.rotation = Quaternion.LookRotation(rigidbody.velocity);
	}
	
	void OnCollisionEnter(Collision c) {
		// Tile entities call Die themselves when hit, checking dead first.
		if(c.gameObject.GetComponent<TileEntityBase>() == null) {
			Die();
		}
	}

	public void Die () {
		foreach(ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) {
			Destroy(p.gameObject);
		}

		foreach(MeshRenderer m in GetComponentsInChildren<MeshRenderer>()) {
			Destroy(m.gameObject);
		}
		GameObject explodeObject = (GameObject)Instantiate(explosion, transform.position, Quaternion.identity);
		explodeObject.transform.parent = transform;
		dead = true;
		// The explosion is parented here, so it is removed with the meteor after 0.2 seconds.
		Destroy(gameObject, 0.2f);
	}
}
