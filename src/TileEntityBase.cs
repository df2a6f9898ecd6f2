using UnityEngine;

/// <summary>
/// Base for anything on a tile; meteor hits are handled here, not in the meteor.
/// </summary>
public abstract class TileEntityBase : MonoBehaviour {

	public bool receivesPulse;

	public int damageToPlanetOnDeath;

    public float damageToPlanetMoneyOnDeath;

	// How much power does this building cost to run?
	public int powerCost;

	// How much does it cost?
	public int moneyCost;
	
	// The tile this is on.
	public Tile tile;
	
	// Some actions to perform when the pulse first starts.
	public abstract void ReceivePulse();
	
	// Some actions to perform when the pulse ends.
	public abstract void EndPulse();

    public abstract void Die ();
	
	void OnCollisionEnter (Collision c) {
		// The dead check stops one meteor from destroying several buildings while it explodes.
		if(c.gameObject.GetComponent<Meteor>() != null && !c.gameObject.GetComponent<Meteor>().dead) {
			c.gameObject.GetComponent<Meteor>().Die();
            SuperDie();
			// Runs after the entity's own Die so planet damage comes before the tile is cleared.
			tile.TileEntityDestroyed();
		}
	}

	void OnMouseOver () {
		tile.OnMouseOver();
	}

    public void SuperDie () {
        Die();
    }
}
