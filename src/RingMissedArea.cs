using UnityEngine;

public class RingMissedArea : MonoBehaviour {

	private bool insideCollider = false; 
	private GameManagerScript gameManagerScript;
	// Use this for initialization
	void Start () {
		this.gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
	}
	
	void OnTriggerEnter(Collider col)
	{
		// Each entry by a "Player"-tagged collider resets the streak once; leaving the area does
		// nothing.
		if (col.gameObject.tag == "Player")
		{
			this.gameManagerScript.MissRing(this.transform);
		}
		
	}
	
	void OnTriggerExit(Collider col)
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
