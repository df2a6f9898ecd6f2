/*
 * Click target for its parent Planet, switched off while that planet is main, so only other
 * planets can be clicked to slide the camera there over 60 frames.
 */
using UnityEngine;

public class PlanetClickSphere : MonoBehaviour 
{
    private Planet planet;

	// Use this for initialization
	void Start () 
    {
        planet = transform.parent.GetComponent<Planet>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (planet.mainPlanet)
        {
            collider.enabled = false;
        }
        else
        {
            collider.enabled = true;
        }
	}

    void OnMouseDown()
    {
        if (!planet.mainPlanet)
        {
            CameraControls cc = Camera.mainCamera.GetComponent<CameraControls>();
            cc.SlideTo(planet.gameObject, 60);
        }
    }
	
}
