/*
 * Clickable menu button under a Tile or OrbitTile. At start it fills its text child with the
 * parent's price for its buttonName, and it forwards clicks and hovers to whichever parent type it
 * has.
 */
using UnityEngine;

public class TileButton : MonoBehaviour 
{
    public string buttonName = "Button";
	// Use this for initialization
	void Start () 
	{
        // Decided once at start; when false, clicks and hovers go to a Tile component.
        orbitTile = transform.parent.GetComponent<OrbitTile>() != null;
        if (GetComponentInChildren<TextMesh>() != null)
        {
            if (transform.parent.GetComponent<Tile>() != null)
            {
                GetComponentInChildren<TextMesh>().text = "" + transform.parent.GetComponent<Tile>().GetButtonPrice(buttonName);
            }
            else if (transform.parent.GetComponent<OrbitTile>() != null)
            {
                GetComponentInChildren<TextMesh>().text = "" + transform.parent.GetComponent<OrbitTile>().GetButtonPrice(buttonName);
            }
        }
	}

    void OnMouseDown()
    {
        if (orbitTile)
        {
            transform.parent.GetComponent<OrbitTile>().ButtonPressed(buttonName);
        }
        else
        {
            transform.parent.GetComponent<Tile>().ButtonPressed(buttonName);
        }
    }

    void OnMouseOver()
    {
        if (orbitTile)
        {
            // Forwarding hover keeps the parent's hover timers running, so the menu stays open
            // while the pointer is on a button.
            transform.parent.GetComponent<OrbitTile>().OnMouseOver();
        }
        else
        {
            transform.parent.GetComponent<Tile>().OnMouseOver();
        }

    }

    private bool orbitTile = false;

}
