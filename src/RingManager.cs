using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RingManager : MonoBehaviour {

	private GameManagerScript gameManagerScript;
	private BirdManager birdManager;
	public Transform target;
	public float speed;
	private Animator ringAnim;
	private bool isRotating = false, 
				 isFlying = false,
				 isReseting = false;

	private List<Vector3> birdPositions = new List<Vector3>();
	private List<Vector3> birdRotations = new List<Vector3>();
	private bool rotateBird = true;

	void Start () {
		this.gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
		this.birdManager = GameObject.Find("Bird").GetComponent<BirdManager>();
		this.BirdAnimationInit();
	}

	private void BirdAnimationInit()
	{
		// Start positions and rotations are stored in child order, and ResetBird restores them by the same
		// index, so the children must keep their count and order.
		for (int i =0; i < this.transform.childCount; i++)
		{
			Transform bird = this.transform.GetChild(i).transform;

			// Random speeds from 0.5 to 1 keep the ring's birds out of sync.
			bird.GetComponent<Animator>().speed = UnityEngine.Random.Range(.5f, 1f);

			birdPositions.Add(bird.localPosition);
			birdRotations.Add(bird.localEulerAngles);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// Only a "Player"-tagged collider scores and animates the ring.
		if (col.gameObject.tag == "Player")
		{
				this.gameManagerScript.HitRing(this.transform);
				RingAnimation(this.transform);
		}

	}
	private void RingAnimation(Transform ring)
	{
		float rotateLength = 1f,
			  flyLength = 2f,
			  resetLength = 2f;

		// Each flag keeps a second pass from starting a duplicate of a loop that is still running,
		// and no new turn or flight starts while the birds are being reset.
		if (!isRotating && !isReseting)
		{
			// The lengths are cast to int, so they must stay whole seconds; 1.5 would become 1.
			StartCoroutine(RotateLoop((int)  rotateLength));
		}

		if (!isFlying && !isReseting)
		{
			StartCoroutine(FlyLoop((int) flyLength));

		}
		if (!isReseting)
		{
			StartCoroutine(ResetBirdsLoop((int) resetLength));

		}
	}
	IEnumerator RotateLoop(int loopLength)
	{
		float counter = 0f;
		isRotating = true;

		// The test is counter <= length, so each loop runs slightly over loopLength seconds of
		// scaled time.
		while (counter <= loopLength)
		{
			TryRotate();
			counter += Time.deltaTime;
			yield return null;
		}
		isRotating = false;

	}
	IEnumerator FlyLoop(int loopLength)
	{
		isFlying = true;
		// The 0.3 s delay lets the birds start turning before they fly off.
		yield return new WaitForSeconds(.3f);
		float counter = 0f;
		
		while (counter <= loopLength)
		{
			FlyAway();
			counter += Time.deltaTime;
			yield return null;
		}
		isFlying = false;
		
	}
	IEnumerator ResetBirdsLoop(int loopLength)
	{
		isReseting = true;
		yield return new WaitForSeconds(.3f);
		// The birds are put back once they have flown away.
		while (isFlying)
		{
			yield return null;
		}
		float counter = 0f;
		
		while (counter <= loopLength)
		{
			ResetBird();
			counter += Time.deltaTime;
			yield return null;
		}
		isReseting = false;
		
	}

	private void TryRotate()
	{
		//iterate over every child in array
		for (int i =0; i < this.transform.childCount; i++)
		{
			//make a local var
			Transform bird = this.transform.GetChild(i).transform;

			//set some things
			Vector3 direction = target.position - bird.position;
			float step = speed * Time.deltaTime;
			// The reversed forward turns toward the target, then LookRotation negates it, so each
			// bird ends up facing away from the target, turning at most speed radians per second.
			Vector3 newLook = Vector3.RotateTowards(-bird.forward, direction, step, 0.0F);
			
			bird.rotation = Quaternion.LookRotation(-newLook);
		}
	}
	private void FlyAway()
	{
		for (int i =0; i < this.transform.childCount; i++)
			{
				Transform bird = this.transform.GetChild(i).transform;
				float step = this.speed * Time.deltaTime;
				// Translate works in local space by default, so each bird moves along its own
				// facing, away from the target.
				bird.Translate(Vector3.forward * step);
			}
	}
	
	private void ResetBird()
	{
		for (int i =0; i < this.transform.childCount; i++)
		{
			Transform bird = this.transform.GetChild(i).transform;
			// Index i must match the order birdPositions and birdRotations were filled in BirdAnimationInit.
			bird.localPosition = this.birdPositions[i];
			bird.localEulerAngles = this.birdRotations[i];
		}
	}


	// Update is called once per frame
	void Update () {
	

		// The E key replays the animation without scoring.
		if (Input.GetKeyDown(KeyCode.E) )
		{
			RingAnimation(this.transform);
		}

	}
}
