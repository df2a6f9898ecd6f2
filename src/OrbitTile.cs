/*
 * Manages one orbit slot around a planet. While the slot is empty, hovering shows three satellite
 * purchase buttons, and a paid press spawns the matching satellite as a child. An occupied slot
 * slowly spins its satellite around the planet. Hover is a countdown renewed on each hover frame
 * and run down in FixedUpdate. Pulse calls highlight an occupied slot and pass start and end
 * through to the satellite.
 */
using UnityEngine;

public class OrbitTile : MonoBehaviour
{
    public Material selectedBgMaterial;
    private Material previousMaterial;

    public GameObject satellite1Prefab;
    public GameObject satellite2Prefab;
    public GameObject satellite3Prefab;
    public GameObject satellite1Button;
    public GameObject satellite2Button;
    public GameObject satellite3Button;
    /// <summary>
    /// Ring 2 spins the opposite way, and the ring number also divides the spin rate.
    /// </summary>
    public int ringIndex = 1;

    public Satellite satellite;
    /// <summary>
    /// Fixed steps left before hover counts as ended; OnMouseOver sets it to 5.
    /// </summary>
    private int mouseOverTime;

    private float direction = 1;
    private Quaternion initialRotation;

    void Start()
    {
        initialRotation = transform.localRotation;
        // Remembered so EndPulse can restore the normal look after a pulse highlight.
        previousMaterial = renderer.material;

        if (ringIndex == 2)
        {
            direction = -1;
        }

        HideAllButtons();
    }

    void FixedUpdate()
    {
        if (mouseOverTime > 0)
        {
            mouseOverTime--;
            if (mouseOverTime <= 0)
            {
                OnMouseOut();
            }
        }

        if (!IsEmpty())
        {
            // Turns about z by 0.3 / ringIndex degrees per fixed step: 0.3 for ring 1 and 0.15
            // backwards for ring 2.
            transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + new Vector3(0f, 0f, 3f / ringIndex * 0.1f * direction));
        }
    }

    public void ButtonPressed(string buttonName)
    {
        GameObject rmObj = GameObject.FindGameObjectWithTag("ResourceManager");
        ResourceManager rm = rmObj.GetComponent<ResourceManager>();

        // Money is spent only when it covers the prefab's Satellite.moneyCost; otherwise the press
        // does nothing.
        if (rm.money >= GetButtonPrice(buttonName))
        {
            rm.money -= GetButtonPrice(buttonName);

            GameObject s = (GameObject)Instantiate(GetPrefab(buttonName));
            s.transform.parent = transform;
            // The new satellite starts at the middle button's position. Storing its Satellite
            // makes IsEmpty false, so the buttons stay hidden.
            s.transform.position = satellite2Button.transform.position;
            satellite = s.GetComponent<Satellite>();
            HideAllButtons();
        }
    }

    public void KillSatellite()
    {
        Destroy(satellite.gameObject);
        satellite = null;
        // Resets the spin so a later satellite starts from the slot's original angle.
        transform.localRotation = initialRotation;
    }

    public void OnMouseOver()
    {
        // Buttons appear only for an empty slot, but the hover timer is renewed either way.
        if (IsEmpty())
        {
            ShowAllButtons();
        }
        mouseOverTime = 5;
    }

    public void OnMouseOut()
    {
        HideAllButtons();
    }

    public bool IsEmpty()
    {
        return satellite == null;
    }

    public void ReceivePulse()
    {
        if (!IsEmpty())
        {
            renderer.material = selectedBgMaterial;
            satellite.ReceivePulse();
        }
    }

    public void Pulse()
    {
        if (!IsEmpty())
        {
            renderer.material = selectedBgMaterial;
        }
    }

    public void EndPulse()
    {
        // Restores the material unconditionally, so an empty slot also returns to its previous
        // look.
        renderer.material = previousMaterial;
        if (!IsEmpty())
        {
            satellite.EndPulse();
        }
    }

    public int GetButtonPrice(string buttonName)
    {
        if (buttonName == "Satellite1Button")
        {
            return satellite1Prefab.GetComponent<Satellite>().moneyCost;
        }
        else if (buttonName == "Satellite2Button")
        {
            return satellite2Prefab.GetComponent<Satellite>().moneyCost;
        }
        else if (buttonName == "Satellite3Button")
        {
            return satellite3Prefab.GetComponent<Satellite>().moneyCost;
        }

        // Any name other than the three satellite buttons costs 0.
        return 0;
    }

    public GameObject GetPrefab(string buttonName)
    {
        if (buttonName == "Satellite1Button")
        {
            return satellite1Prefab;
        }
        else if (buttonName == "Satellite2Button")
        {
            return satellite2Prefab;
        }
        else if (buttonName == "Satellite3Button")
        {
            return satellite3Prefab;
        }

        return null;
    }

    public void ShowAllButtons()
    {
        foreach (GameObject obj in new GameObject[] { satellite1Button, satellite2Button, satellite3Button })
        {
            ShowGameObject(obj);
        }
    }

    public void HideAllButtons()
    {
        foreach (GameObject obj in new GameObject[] { satellite1Button, satellite2Button, satellite3Button })
        {
            HideGameObject(obj);
        }
    }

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
}
