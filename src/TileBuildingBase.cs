using UnityEngine;

/// <summary>
/// A building adds its output to the shared resources on each pulse.
/// </summary>
public class TileBuildingBase : TileEntityBase {

	// How much power does this building generate when active?
	public int powerProduced;

	// How much money does this building produce, over time?
	public int moneyGeneratedOverTime;

	// How much food does this building produce, over time?
	public int foodProduced;
	
	// Use this for initialization
	void Start () {
		// Counts once at placement as if a pulse had arrived.
		ReceivePulse();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public override void ReceivePulse () {
		ResourceManager r = GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>();
		// Running cost and output both hit available power, but only output adds to total power.
		r.availablePower -= powerCost;
		r.availablePower += powerProduced;
		r.totalPower += powerProduced;
		r.money += moneyGeneratedOverTime;
		// Money earned is drained from the planet's ore, so it comes from a finite store.
		tile.grid.planet.oreMoney -= moneyGeneratedOverTime;

	}

	public override void EndPulse () {

	}

    /// <summary>
    /// Death only damages the planet; removing the object is left to the tile.
    /// </summary>
    public override void Die () {
        tile.grid.planet.Damage(damageToPlanetOnDeath);
        tile.grid.planet.DamageMoney(damageToPlanetMoneyOnDeath);
    }
}
