/*
 * Switches the bird's constant force on or off; switching it off also zeroes vertical velocity,
 * keeping x and z, so the bird stops drifting up or down.
 */
using UnityEngine;

public class BirdManager : MonoBehaviour {
	
	private ConstantForce constantForceComponent;
	
	
	void Start () {
		this.constantForceComponent = this.GetComponent<ConstantForce>();
	}
	public void ForceActive(bool active)
	{
		this.constantForceComponent.enabled = active;
		if (!active)
		{
			this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x, 0, this.GetComponent<Rigidbody>().velocity.z);
		}
		
	}
	// Update is called once per frame
	void Update () {
		
	}
}
