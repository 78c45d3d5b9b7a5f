using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	private GameObject bird;
	
	public float distance;
	private float modifier = 100f;
	private float v;
	private float h;

	private bool isBirdMoving = false;
	public CNAbstractController MovementJoystick;
	public float posDamping = 1;
	private float xPos = 5f;

	// Use this for initialization
	void Start ()
    {
	}
	public void AttatchToBird()
	{
		bird = GameObject.Find("Bird");
	}
	public void DropTarget()
	{
		bird = null;
	}
	
	// Update is called once per frame
	void Update () {
		
		// bird is set only by AttatchToBird, so after DropTarget the camera holds still.
		if (bird != null)
		{
			//get bird position to follow
			Vector3 birdPos = bird.transform.position;
			//self position
			Vector3 pos = transform.position;

			// A damping of 1 at 60 fps closes about 1.7% of the gap each frame, giving a trailing
			// lag.
			pos = Vector3.Lerp(pos, birdPos, posDamping * Time.deltaTime);
			
			// Depth is not smoothed, so the camera always sits exactly distance behind the bird on
			// z.
			Vector3 newPos = new Vector3(pos.x, pos.y, bird.transform.position.z - distance);
			
			// The camera is then clamped to x within plus or minus 5 and y between 3 and 20, so it
			// stops following past those bounds.
			transform.position = newPos;

			//clmap x and y values
			this.transform.position = new Vector3(Mathf.Clamp(transform.position.x, -this.xPos, this.xPos), Mathf.Clamp(transform.position.y, 3, 20), transform.position.z);
		}

		
	}
}
