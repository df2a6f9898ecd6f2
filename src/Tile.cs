/*
 * Controls one planet surface tile. Hovering an empty tile shows the tower, city and power plant
 * buttons; the tower button opens three tower types with a back button, and a hovered tower shows
 * a power toggle. Two countdowns, refreshed on hover and run down in FixedUpdate, restore the
 * materials and hide the buttons once the pointer leaves. Purchases spend ResourceManager money,
 * spawn the prefab as a child and link it back to this tile. Pulse calls highlight the tile and
 * are forwarded to its entity.
 */
using UnityEngine;

public class Tile : MonoBehaviour 
{
	public GameObject bgTile;

	public Material selectedMaterial;
	public Material selectedBgMaterial;

    public TileEntityBase tileEntity;

    public GameObject tower1Prefab;
    public GameObject tower2Prefab;
    public GameObject tower3Prefab;
    public GameObject cityPrefab;
    public GameObject powerplantPrefab;
    
    public GameObject backButton;
    public GameObject towerButton;
    public GameObject cityButton;
    public GameObject powerplantButton;
    public GameObject tower1Button;
    public GameObject tower2Button;
    public GameObject tower3Button;
    public GameObject powerButton;

    private Material previousMaterial;
    private Material previousBgMaterial;
    /// <summary>
    /// Fixed steps until hover ends and both materials revert; pulse calls also renew it.
    /// </summary>
    private int mouseOverTime;
    /// <summary>
    /// Fixed steps until the buttons hide. While it is above zero, OnMouseOver does not re-show the
    /// first tier, so an open tower submenu survives continued hovering.
    /// </summary>
    private int buttonOverTime;
    public TileGrid grid;

	// Use this for initialization
	void Start () 
	{
		previousMaterial = renderer.material;
		previousBgMaterial = bgTile.renderer.material;

        // The grid sits two levels up in the hierarchy.
        grid = transform.parent.parent.GetComponent<TileGrid>();

        HideAllButtons();
	}

    void FixedUpdate()
    {
        if (mouseOverTime > 0)
        {
            mouseOverTime--;

            // After 5 fixed steps without a hover or pulse, both materials revert and all buttons
            // hide.
            if (mouseOverTime == 0)
            {
                mouseOverTime = 0;
                buttonOverTime = 0;
                renderer.material = previousMaterial;
                bgTile.renderer.material = previousBgMaterial;
                HideAllButtons();
            }
        }

        if (buttonOverTime > 0)
        {
            buttonOverTime--;

            if (buttonOverTime == 0)
            {
                buttonOverTime = 0;
                HideAllButtons();
            }
        }
    }

    public void TileEntityDestroyed()
    {
        // Clearing the reference makes IsEmpty true again, so the next hover offers the building
        // buttons.
        Destroy(tileEntity.gameObject);
        tileEntity = null;
        HideAllButtons();
        Debug.Log("boom");
    }

    /// <summary>
    /// Called from TileButton.OnMouseDown with that button's buttonName.
    /// </summary>
    public void ButtonPressed(string buttonName)
    {
        switch (buttonName)
        {
            case "PowerButton":
                Debug.Log("power button press");
                GameObject rmObj = GameObject.FindGameObjectWithTag("ResourceManager");
                ResourceManager rm = rmObj.GetComponent<ResourceManager>();

                // The power button is shown only for TileTowerBase entities, which this cast
                // relies on. Powering on needs availablePower to cover powerCost: 3 available with
                // a cost of 5 leaves the tower off.
                if ((tileEntity as TileTowerBase).powered)
                {
                    Debug.Log("power button press1");
                    (tileEntity as TileTowerBase).DePower();
                }
                else
                {
                    if (rm.availablePower - tileEntity.powerCost >= 0)
                    {
                        Debug.Log("power button press2");
                        (tileEntity as TileTowerBase).Power();
                    }
                }

                break;
            case "TowerButton":
                HideFirstTierButtons();
                ShowTowerButtons();
                break;
            case "Tower1Button":
            case "Tower2Button":
            case "Tower3Button":
            case "CityButton":
            case "PowerplantButton":

                // All five build buttons share this path, and the price comes from the prefab's
                // TileBuildingBase.moneyCost.
                int price = GetButtonPrice(buttonName);
                GameObject rmObj2 = GameObject.FindGameObjectWithTag("ResourceManager");
                ResourceManager rm2 = rmObj2.GetComponent<ResourceManager>();
                if (rm2.money >= price)
                {
                    GameObject tObj = (GameObject)Instantiate(GetPrefab(buttonName));
                    tObj.transform.parent = transform;
                    tileEntity = tObj.GetComponent<TileEntityBase>();
                    // Copying the prefab's local position, rotation and scale after parenting
                    // places the building relative to this tile, not where Instantiate put it in
                    // world space.
                    tObj.transform.localPosition = GetPrefab(buttonName).transform.localPosition;
                    tObj.transform.localRotation = GetPrefab(buttonName).transform.localRotation;
                    tObj.transform.localScale = GetPrefab(buttonName).transform.localScale;
                    // Back-reference so the entity can reach its tile.
                    tileEntity.tile = this;

                    // A new tower is powered at once only if spare power covers it; the money is
                    // taken either way.
                    if (tileEntity is TileTowerBase && rm2.availablePower - tileEntity.powerCost >= 0)
                    {
                        (tileEntity as TileTowerBase).Power();
                    }
                    
                    rm2.money -= price;

                    HideAllButtons();
                }
                break;
            case "BackButton":
                HideTowerButtons();
                ShowFirstTierButtons();
                break;
        }
    }

    public GameObject GetPrefab(string buttonName)
    {
        if (buttonName == "Tower1Button")
        {
            return tower1Prefab;
        }
        else if (buttonName == "Tower2Button")
        {
            return tower2Prefab;
        }
        else if (buttonName == "Tower3Button")
        {
            return tower3Prefab;
        }
        else if (buttonName == "CityButton")
        {
            return cityPrefab;
        }
        else if (buttonName == "PowerplantButton")
        {
            return powerplantPrefab;
        }

        return null;
    }

    public int GetButtonPrice(string buttonName)
    {
        switch (buttonName)
        {
            case "Tower1Button":
                return tower1Prefab.GetComponent<TileBuildingBase>().moneyCost;
            case "Tower2Button":
                return tower2Prefab.GetComponent<TileBuildingBase>().moneyCost;
            case "Tower3Button":
                return tower3Prefab.GetComponent<TileBuildingBase>().moneyCost;
            case "PowerplantButton":
                return powerplantPrefab.GetComponent<TileBuildingBase>().moneyCost;
            case "CityButton":
                return cityPrefab.GetComponent<TileBuildingBase>().moneyCost;
        }
        // Unknown names cost 0; TileButton shows this value as its price label.
        return 0;
    }

    public void OnMouseOver()
    {
        // Buttons show only on the first hover frame after buttonOverTime has run out, and an
        // occupied tile without a tower shows none.
        if (buttonOverTime == 0 && IsEmpty())
        {
            ShowFirstTierButtons();
        }
        else if (buttonOverTime == 0 && !IsEmpty() && tileEntity is TileTowerBase)
        {
            ShowPowerButton();
        }

        buttonOverTime = 5;
        renderer.material = selectedMaterial;
        mouseOverTime = 5;
    }

    public bool IsEmpty()
    {
        return tileEntity == null;
    }

    public void ReceivePulse()
    {
        renderer.material = selectedMaterial;
        if (ShouldChangeBG())
        {
            bgTile.renderer.material = selectedBgMaterial;
        }
        // Renewing the hover timer makes the highlight revert 5 fixed steps after the last Pulse
        // call.
        mouseOverTime = 5;

        if (tileEntity != null)
        {
            tileEntity.ReceivePulse();
        }
    }

    private bool ShouldChangeBG()
    {
        // The background lights up for any occupied tile except an unpowered tower.
        return !IsEmpty() && (!(tileEntity is TileTowerBase) || (tileEntity as TileTowerBase).powered);
    }

    public void Pulse()
    {
        renderer.material = selectedMaterial;
        if (ShouldChangeBG())
        {
            bgTile.renderer.material = selectedBgMaterial;
        }
        mouseOverTime = 5;
    }

    public void EndPulse()
    {
        // Only the background is restored here; the tile's own material reverts through the hover
        // timer.
        bgTile.renderer.material = previousBgMaterial;

        if (tileEntity != null)
        {
            tileEntity.EndPulse();
        }
    }

    #region Buttons

    public void HideAllButtons()
    {
        HideFirstTierButtons();
        HideTowerButtons();
        HidePowerButton();
        HideGameObject(backButton);
    }

    public void ShowPowerButton()
    {
        ShowGameObject(powerButton);
    }

    public void HidePowerButton()
    {
        HideGameObject(powerButton);
    }

    public void ShowFirstTierButtons()
    {
        foreach (GameObject obj in new GameObject[] { towerButton, cityButton, powerplantButton })
        {
            ShowGameObject(obj);
        }
    }

    public void HideFirstTierButtons()
    {
        foreach (GameObject obj in new GameObject[] { towerButton, cityButton, powerplantButton })
        {
            HideGameObject(obj);
        }
    }

    public void HideTowerButtons()
    {
        foreach (GameObject obj in new GameObject[] { tower1Button, tower2Button, tower3Button })
        {
            HideGameObject(obj);
        }
        HideGameObject(backButton);
    }

    public void ShowTowerButtons()
    {
        foreach (GameObject obj in new GameObject[] { tower1Button, tower2Button, tower3Button })
        {
            ShowGameObject(obj);
        }
        ShowGameObject(backButton);
    }

    /// <summary>
    /// Hides by disabling every child renderer and collider, so hidden buttons can't be clicked
    /// while their objects stay active.
    /// </summary>
    public void HideGameObject(GameObject obj)
    {
        foreach (Renderer r in obj.GetComponentsInChildren<Renderer>())
        {
            r.enabled = false;
        }

        foreach (Collider c in obj.GetComponentsInChildren<Collider>())
        {
            c.enabled = false;
        }
    }

    public void ShowGameObject(GameObject obj)
    {
        foreach (Renderer r in obj.GetComponentsInChildren<Renderer>())
        {
            r.enabled = true;
        }

        foreach (Collider c in obj.GetComponentsInChildren<Collider>())
        {
            c.enabled = true;
        }
    }
    #endregion

}
