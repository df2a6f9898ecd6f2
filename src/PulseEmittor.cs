/*
 * Pushes meteors inside its trigger along its forward axis while the parent tower is powered and
 * the particle pulse plays. Entering gives a kick 10000 times the per-frame push while staying,
 * and both scale with pulsePower and deltaTime.
 */
using UnityEngine;

public class PulseEmittor : MonoBehaviour 
{
    private TileTowerBase tower;
    private ParticleSystem pulse;

	// Use this for initialization
	void Start () 
	{
        tower = transform.parent.GetComponent<TileTowerBase>();
        pulse = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void OnTriggerStay(Collider c)
    {
        Meteor m = c.GetComponent<Meteor>();
        if (m != null && tower.powered && pulse.isPlaying)
        {
            c.rigidbody.AddForce(transform.forward * Time.deltaTime * 1 * tower.pulsePower);
        }
    }

    void OnTriggerEnter(Collider c)
    {
        Meteor m = c.GetComponent<Meteor>();
        if (m != null && tower.powered && pulse.isPlaying)
        {
            c.rigidbody.AddForce(transform.forward * Time.deltaTime * 10000 * tower.pulsePower);
        }
    }
}
