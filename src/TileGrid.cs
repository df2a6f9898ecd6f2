/*
 * Gathers every Tile and OrbitTile beneath this object at Start and fans each pulse phase out to
 * them, tiles before orbit tiles, with the parent's Planet stored for tiles to reach.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileGrid : MonoBehaviour {
	
	public Planet planet;

	protected List<Tile> tiles = new List<Tile>();
	protected List<OrbitTile> orbitTiles = new List<OrbitTile>();
	
	// Use this for initialization
	void Start () {
		planet = transform.parent.GetComponent<Planet>();
		// Lists are filled once; tiles created after Start receive no pulses.
		foreach(Tile t in GetComponentsInChildren<Tile>()) {
			tiles.Add(t);
		}
		foreach(OrbitTile o in GetComponentsInChildren<OrbitTile>()) {
			orbitTiles.Add(o);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ReceivePulse() {
		foreach(Tile t in tiles) {
			t.ReceivePulse();
		}
		foreach(OrbitTile o in orbitTiles) {
			o.ReceivePulse();
		}
	}

	public void Pulse () {
		foreach(Tile t in tiles) {
			t.Pulse();
		}
		foreach(OrbitTile o in orbitTiles) {
			o.Pulse();
		}
	}

	public void EndPulse () {
		foreach(Tile t in tiles) {
			t.EndPulse();
		}
		foreach(OrbitTile o in orbitTiles) {
			o.EndPulse();
		}
	}
}
