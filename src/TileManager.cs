using UnityEngine;

/// <summary>
/// Holds the list of building prefabs; it has no behaviour of its own.
/// </summary>
public class TileManager : MonoBehaviour {
	
	public TileBuildingBase[] buildings;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
