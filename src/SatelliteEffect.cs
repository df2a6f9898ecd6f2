/*
 * Particle effect a satellite runs during a pulse, which can push meteors away or kill them on
 * contact.
 */
using UnityEngine;

public class SatelliteEffect : MonoBehaviour 
{
    public float pushMeteorsPower = 0;
    public bool killMeteors = false;
    /// <summary>
    /// 0 means the effect never shuts off by collision count.
    /// </summary>
    public int numOfMeteorCollisionsUntilDisable = 0;

    private int currentCollisions;
    private ParticleSystem system;
    private bool online = true;

	void Start () 
	{
        system = GetComponent<ParticleSystem>();
	}
	
	void OnTriggerEnter(Collider c)
    {
        if(c.gameObject.GetComponent<Meteor>() != null)
        {
            if (!online)
            {
                return;
            }

            if(pushMeteorsPower > 0)
            {
                // Pushes along the line from the effect's centre to the meteor, directly away from
                // the satellite.
                c.rigidbody.AddForce((Vector3.Normalize(c.transform.position - transform.position)) * Time.deltaTime * 10000 * pushMeteorsPower);
            }

            if(killMeteors)
            {
                c.gameObject.GetComponent<Meteor>().Die();
            }

            currentCollisions++;
            if (numOfMeteorCollisionsUntilDisable > 0 && currentCollisions >= numOfMeteorCollisionsUntilDisable)
            {
                online = false;
                EndPulse();
            }
        }
    }

    public void ReceivePulse()
    {
        // Each new pulse re-arms an effect that went offline from too many collisions.
        currentCollisions = 0;
        online = true;
        system.Play();
    }

    public void EndPulse()
    {
        system.Stop();
        system.Clear();
    }
}
