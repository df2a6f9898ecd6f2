/*
 * A building that can be powered: powering adds a glowing overlay material and draws powerCost
 * from the shared ResourceManager, depowering removes it and returns the cost, and while powered
 * each pulse plays the particle effect and draws powerCost again.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileTowerBase : TileBuildingBase {

	public Material pulsingMaterial;
	public Material normalMaterial;
	public Material poweredOverlay;

	public ParticleSystem pulse;

	public bool powered;

	public float pulsePower = 5.0f;
	
	List<Material> mats = new List<Material>();

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Halts a pulse effect left running after the tower lost power.
		if(!powered && pulse != null && pulse.isPlaying) {
			pulse.Stop();
		}
	}

	public void Power () {
		mats = new List<Material>();
		foreach(Material m in renderer.materials) {
			// Renderer material copies carry names containing the original's, so filtering by name
			// keeps repeat calls from stacking overlays.
			if(!m.name.Contains(poweredOverlay.name)) {
				mats.Add(m);
			}
		}
		mats.Add(poweredOverlay);
		renderer.materials = mats.ToArray();
		powered = true;
		ResourceManager r = GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>();
		r.availablePower -= powerCost;
	}

	public void DePower () {
		mats = new List<Material>();
		foreach(Material m in renderer.materials) {
			if(!m.name.Contains(poweredOverlay.name)) {
				mats.Add(m);
			}
		}
		mats.Remove(poweredOverlay);
		renderer.materials = mats.ToArray();
		powered = false;
		ResourceManager r = GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>();
		r.availablePower += powerCost;
	}

	public override void ReceivePulse () {

		if(receivesPulse) {

		}

		if(powered && pulse != null) {
			pulse.Play();
		}

		ResourceManager r = GameObject.FindGameObjectWithTag("ResourceManager").GetComponent<ResourceManager>();
		if(powered) {
			// Charged per pulse, separate from the one-time draw in Power.
			r.availablePower -= powerCost;
		}
	}

	public override void EndPulse () {
		if(receivesPulse) {
		}
		if(pulse != null) {
			pulse.Stop();
		}
	}
}
