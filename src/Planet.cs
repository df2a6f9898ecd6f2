/*
 * Holds a planet's health, ore money and tile grid. Each hit adds a damage material chosen by how
 * much health is lost, and reaching zero health destroys the planet. When the main planet dies,
 * the camera slides to another Planet-tagged object, or the ResourceManager's game over begins if
 * none remain. Pulse calls are forwarded to the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class Planet : MonoBehaviour
{
    public bool mainPlanet;
    private int maxHealth;
    public int health;
    public Material[] planetMaterials;
    public Material[] damageMaterials;
    public GameObject explosion;
    public int oreMoney = 5000;
    public int planetSize = 1;
    public TileGrid grid;

    void Start()
    {
        grid = GetComponentInChildren<TileGrid>();
        // Starting health becomes the reference for the damage fraction.
        maxHealth = health;

        renderer.material = planetMaterials[Random.Range(0, planetMaterials.Length)];
    }

    public void Die()
    {
        if (explosion != null)
        {
            // The explosion instance removes itself after 30 seconds.
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 30f);
        }

        if (mainPlanet)
        {
            GameObject otherPlanet = null;
            audio.Play();

            foreach (GameObject planet in GameObject.FindGameObjectsWithTag("Planet"))
            {
                // The tag search can still return the dying planet, so it is skipped.
                if (planet != gameObject)
                {
                    otherPlanet = planet;
                    break;
                }
            }

            if (otherPlanet == null)
            {
                GameObject rmObj = GameObject.FindGameObjectWithTag("ResourceManager");
                ResourceManager rm = rmObj.GetComponent<ResourceManager>();
                rm.Doomsday();
            }
            else
            {
                Camera.main.GetComponent<CameraControls>().SlideTo(otherPlanet);
            }
        }

        Destroy(gameObject, 0.5f);
    }

    public void Damage(int amount)
    {
        // Zero damage is ignored so no damage material is stacked; a dying planet takes no more.
        if (amount == 0 || health <= 0)
        {
            return;
        }

        health -= amount;

        Debug.Log("planet damage! Now at " + health + "/" + maxHealth + " health.");

        if (health <= 0)
        {
            Die();
        }
        else
        {
            List<Material> mats = new List<Material>();
            for (int i = 0; i < renderer.materials.Length; ++i)
            {
                mats.Add(renderer.materials[i]);
            }
            // The index grows with lost health: maxHealth 10, health 6 and four damage materials
            // give floor(0.4 * 4) = 1. Each hit appends one more material to the existing list.
            mats.Add(damageMaterials[Mathf.FloorToInt((1 - ((float)health / maxHealth)) * damageMaterials.Length)]);
            renderer.materials = mats.ToArray();
        }
    }

    public void DamageMoney(float percent)
    {
        if (percent == 0)
        {
            return;
        }

        // Removes a floored fraction: percent 0.25 of 5000 removes 1250, leaving 3750.
        oreMoney -= Mathf.FloorToInt(oreMoney * percent);
        Debug.Log("planet money damage! Now at " + oreMoney + " money left.");
    }

    void OnMouseDown()
    {
        if (!mainPlanet)
        {
            CameraControls cc = Camera.mainCamera.GetComponent<CameraControls>();
            // A clicked planet slides in over 60 frames instead of the default 500.
            cc.SlideTo(gameObject, 60);
        }
    }

    void Update()
    {

    }

    public void ReceivePulse()
    {
        grid.ReceivePulse();

        foreach(PlaySoundOnPulseStart s in GetComponentsInChildren<PlaySoundOnPulseStart>())
        {
            s.ReceivePulse();
        }
    }

    public void Pulse()
    {
        grid.Pulse();
    }

    public void EndPulse()
    {
        grid.EndPulse();
    }
}
