/*
 * Tracks whether some trigger collider overlaps this object. OnTriggerEnter sets the flag only for
 * a collider exactly 15 wide, but OnTriggerStay sets it for any collider and OnTriggerExit clears
 * it for any collider.
 */
using UnityEngine;

public class ForceArea : MonoBehaviour
{
	private bool insideCollider = false; 
	private float forceColliderScale = 15f;

	void Start () {
	
	}

	void OnTriggerEnter(Collider col)
	{

		if (col.bounds.size.x == forceColliderScale)
		{
			insideCollider = true;
			print("|||| correct:  " + col.bounds.size.x);
		}
		else
		{
			print("|||| WRONG COLLIDER: what collider did i hit:  " + col.bounds.size.x);
		}
		
	}
	void OnTriggerStay(Collider col)
	{
		insideCollider = true;
		
	}
	void OnTriggerExit(Collider col)
	{
		insideCollider = false;
		
	}

	public bool InsideCollider()
	{
		return this.insideCollider;
	}

	// Update is called once per frame
	void Update () {

	}
	
}
