/*
 * Holds the main game flow, connecting bird, tiles, score and UI. StartGame and Respawn restart
 * tiles and bird and set timeScale to 1, while KillBird stops the bird, which freezes time, and
 * shows game over. Update reads the P key to pause and the K key to kill. Start finds its parts by
 * scene name or on this object.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour
{
	
	private bool isRunning = false;
	
	
	private BirdManager birdManager;
	private BirdFlying birdFlying;
	private UIManager gameUi;
	private RingManager ringManager;
	private ForceArea forceArea;
	private GameObject playerBird;
	

    private ScoreHandler scoreHandler;
    private TileSpawner tileSpawner;
    private bool ispaused = false;
	

	
	void Start()
	{
        
        // On desktop the window is set to 1200×1920 windowed, then fullscreen is flipped.
        if (!Application.isMobilePlatform)
        {

            Screen.SetResolution(1200, 1920, false);
            Screen.fullScreen = !Screen.fullScreen;


        }
		
		this.ispaused = false;
		this.birdManager = GameObject.Find("Bird").GetComponent<BirdManager>();
		this.birdFlying = GameObject.Find("Bird").GetComponent<BirdFlying>();
		this.tileSpawner = this.GetComponent<TileSpawner>();
		this.gameUi = GameObject.Find("Canvas").GetComponent<UIManager>();
		this.scoreHandler = this.GetComponent<ScoreHandler>();
	}
	public void StartGame()
	{
		this.gameUi.PlayPressed();
		this.tileSpawner.StartTiles();
		this.isRunning = true;
		this.birdFlying.StartBird();
		Time.timeScale = 1f;
		
	}

	/// <summary>
	/// Unlike StartGame, this also resets tile speed and score, then calls Retry on the UI.
	/// </summary>
	public void Respawn()
	{
		this.tileSpawner.StartTiles();
		this.isRunning = true;
        this.tileSpawner.Speedreset();
       	this.birdFlying.StartBird();
        this.scoreHandler.RespawnScoreReset();
        Time.timeScale = 1f;
        this.gameUi.UIScoreReset();
		this.gameUi.Retry();
	}
	public void KillBird()
	{
		this.birdFlying.StopBird();
		
		this.gameUi.GameOver();
	}

	/// <summary>
	/// Acts on ispaused as Update has just toggled it, so the caller must flip the flag before
	/// calling.
	/// </summary>
	public void PauseGame()
	{
		
		if (this.ispaused == true)
		{
			Time.timeScale = 0f;
			this.birdFlying.StopBird();
			
		}
		else
		{
			Time.timeScale = 1f;
			this.birdFlying.StartBird();
		}
		
		
	}

	public bool GetRunState()
	{
		return this.isRunning;
	}
	
	public void HitRing(Transform ring)
	{
		
		this.scoreHandler.HitRing();
		
	}
	
	public void MissRing(Transform ring)
	{
		this.scoreHandler.CountReset();
	}
	
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.P))
		{
			this.ispaused = !ispaused;
			this.PauseGame();
		}
        
        // GetKey is true every frame the key is held, so KillBird repeats for each of those
        // frames.
        if (Input.GetKey(KeyCode.K))
		{
			this.KillBird();
			Time.timeScale = 0f;
            
        }
        
	}
}
