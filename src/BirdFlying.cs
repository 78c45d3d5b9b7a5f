/*
 * Moves the bird each frame from joystick or mouse input, but only while flying is switched on,
 * and keeps it inside a fixed box. StartBird and StopBird switch flying on and off together with
 * the camera follow, and StopBird also freezes game time. Start finds the game manager, bird,
 * camera, animator and collider by their scene names, so those objects must exist when it runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BirdFlying : MonoBehaviour
{

	private float birdSpeed = 100f;
	private Rigidbody birdRigid;
	/// <summary>
	/// Only SetHitTree changes this, and only to true; nothing here sets it back to false.
	/// </summary>
	private bool hitTree = false;
	private float inputAxisY;
	private float inputAxisx;
	public SphereCollider col;
	public CNAbstractController MovementJoystick;
	private bool missRing = false;
    /// <summary>
    /// Half-width of the horizontal range, because x is clamped to [-xPos, xPos]; left at 0 it pins
    /// the bird to x = 0.
    /// </summary>
    public float xPos;
    public float horizontalSpeed = 5f;
    public float verticalSpeed = 5f;

	private bool birdIsMoving = false;
	private GameManagerScript gameManagerScript;
	private GameObject bird;

	private CameraFollow cameraFollowScript;

	/// <summary>
	/// Divides the scaled input into a per-frame move, e.g. horizontalSpeed 5 at axis 1 gives h = 5
	/// and a 0.05 unit step that frame.
	/// </summary>
	private float modifier = 100f;
	private float v;
	private float h;
    private Text debugText;
	public bool isTouchActive = false;

	private Animator anim;


	

	void Start()
	{
		this.gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
		bird = GameObject.Find("Bird");
		cameraFollowScript = GameObject.Find("Main Camera").GetComponent<CameraFollow>();
        anim = GameObject.Find("birdMain_idle_v01").GetComponent<Animator>();
        col = GameObject.Find("Bird").transform.FindChild("Collider").GetComponent<SphereCollider>();

		birdRigid = GetComponent<Rigidbody>();

		this.birdIsMoving = false;
	}



	/// <summary>
	/// Steps by 0.1 with no bound, so repeated decreases can reach zero or below and then stop or
	/// reverse the controls.
	/// </summary>
	public void IncreaseSensitivity()
	{
		horizontalSpeed += .1f;
		verticalSpeed += .1f;

		print("Sensitivity Increased: " + this.horizontalSpeed + " + " + verticalSpeed);
	}
	public void DecreaseSensitivity()
	{
		horizontalSpeed -= .1f;
		verticalSpeed -= .1f;

		print("Sensitivity Decreased: " + this.horizontalSpeed + " + " + verticalSpeed);
	}

	public void StartBird()
	{
		this.cameraFollowScript.AttatchToBird();
		this.birdIsMoving = true;
	}

	/// <summary>
	/// Setting timeScale to 0 also halts physics and every deltaTime-driven loop; StartGame and
	/// Respawn set it back to 1.
	/// </summary>
	public void StopBird()
	{
		this.cameraFollowScript.DropTarget();
        this.birdIsMoving = false;
        Time.timeScale = 0f;
	}

	public bool GetHitTree()
	{
		return this.hitTree;
	}

	public void SetHitTree()
	{
		this.hitTree = true;
	}

	void LateUpdate()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (this.birdIsMoving)
		{
			// Touch input is used on mobile or when isTouchActive is forced on; otherwise the
			// mouse movement for this frame drives the bird.
			if (Application.isMobilePlatform || this.isTouchActive)
			{
                this.h = this.horizontalSpeed * this.MovementJoystick.GetAxis("Horizontal");
				this.v = this.verticalSpeed * this.MovementJoystick.GetAxis("Vertical");
               
			}
			else {
				this.h = this.horizontalSpeed * Input.GetAxis("Mouse X");
				this.v = this.verticalSpeed * Input.GetAxis("Mouse Y");
               
			}
            
			// The ±0.1 dead zone keeps small jitter from starting the vertical animation.
			if (this.v > .1 || this.v < -.1)
			{
				anim.SetBool("isMovingVerticle",true);
			}
			else
			{
				anim.SetBool("isMovingVerticle",false);
			}

            // Only the positive side sets this, e.g. with horizontalSpeed 5 the axis must go above
            // 1.4 before h passes 7.
            if (this.h > 7)
			{
				anim.SetBool("isMovingLeft",true);

			}
			else
			{
				anim.SetBool("isMovingLeft",false);
			}

			Vector3 pos = transform.position;
			pos.x += h / modifier;
			pos.y += v / modifier;

			//for movement range
			pos.x = Mathf.Clamp(pos.x, -this.xPos, this.xPos);

			// Height is held between 0 and 7.
			pos.y = Mathf.Clamp(pos.y, 0f, 7);
			transform.position = pos;

		}
	}

}
