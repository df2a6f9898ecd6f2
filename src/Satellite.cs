/*
 * Loses one health per meteor collision and, at zero, asks its parent OrbitTile to destroy it.
 * Pulses pass through to the child SatelliteEffect.
 */
using UnityEngine;

public class Satellite : MonoBehaviour 
{
    public int moneyCost = 50;
    public int powerCost;
    public int moneyCostOverTime;
    public int health = 5;
    private SatelliteEffect effect;
	
	void Start () 
	{
        effect = GetComponentInChildren<SatelliteEffect>();
	}
	
	void Update () 
	{
	
	}

    void OnCollisionEnter(Collision c)
    {
        Meteor m = c.gameObject.GetComponent<Meteor>();

        if (m)
        {
            health--;
        }

        // Runs on every collision, not only meteor ones.
        if (health <= 0)
        {
            transform.parent.GetComponent<OrbitTile>().KillSatellite();
        }
    }

    public void ReceivePulse()
    {
        effect.ReceivePulse();
    }

    public void EndPulse()
    {
        effect.EndPulse();
    }
}
