using UnityEngine;
using System.Collections.Generic;

// TileSpawner is the main controller of Tiles, it spawns and despawns Tile Prefabs. 
// In the future should also act as controller for tile speed, as faster tiles would run at different increments

public class TileSpawner : MonoBehaviour
{                                                              // TileSpawner Variables

    GameObject tileFactory;                                    // Global var to look for a special empty for placing currently not in use Tiles.
    private List<GameObject> tileList = new List<GameObject>(); // List for storing spawned Tiles.
    float tileLength = 249.7f;                                 // Length of tiles, currently can not be placed 100% contiuously, this gives room for future dev
    private float tileSpeed;                                   // This stores speed of tiles for use in alternitive speeds
    private GameObject currentTilePrefab;                      // Var for easy reference for where to place the tile being spawned
    private Vector3 moveVector;                                // Reference for where tiles are located.
    private GameManagerScript gameManagerScript;               // Reference to gamemanager. This controlls start and stop of games.
    public float maxSpeed; 
    public float minSpeed = 20;
    ScoreHandler scoreHandler;
    bool tutorialMode;


    // Initialize global vars and game space

    
    void Start()
    {
        tileSpeed = 20;
		tutorialMode = true;

        tileFactory = GameObject.Find ("TileFactory");
        gameManagerScript = GameObject.Find ("GameManager").GetComponent<GameManagerScript> ();
        scoreHandler = GameObject.Find("GameManager").GetComponent<ScoreHandler>();
        moveVector = new Vector3 (0, 0, -0.2f);
        GameInit();
    }

    // // // PUBLIC METHODS // // //

    // Function to start tiles spinning. This is a function rather then a global bool due to need to flip/flop

    public void StartTiles()
    {
        InvokeRepeating ("TileSpeed", 1, 1);
    }

    public void TutActive()
    {
        tutorialMode = !tutorialMode;
        print("Tutorial mode is " + tutorialMode);
    }

    // // // END PUBLIC // // //


    public void Speedreset()
    {
        tileSpeed = 20;
    }

    void TileSpeed()
    {
		if (tutorialMode)
		{
			tileSpeed = 20;
		}
		else
		{
        	tileSpeed = Mathf.Lerp (minSpeed, maxSpeed, scoreHandler.PlayerScoreSpeed () / 100000f);    // As player score increases speed of tiles increases (full speed at 100000)
		}
    }

    // Create starting tiles.
    void GameInit()
    {
		if (tutorialMode)
		{
			SpawnTutorialTiles(1); //Tutorial Tile has to go down the middle for testing purposes
			currentTilePrefab.transform.position = new Vector3 (0, 0, (-tileLength * 2)); // Sets location of current tilePrefab

			SpawnTutorialTiles(2);
			currentTilePrefab.transform.position = new Vector3 (0, 0, (-tileLength));
            
			SpawnTutorialTiles (3);
		}
		else 
		{
	        
			SpawnTile (); // Spit out a random tile
	        currentTilePrefab.transform.position = new Vector3 (0, 0, (-tileLength * 2));
	        SpawnTile();                                         // Spit out another random tile
	        currentTilePrefab.transform.position = new Vector3 (0, 0, (-tileLength));
	        SpawnTile();                                         // Spit out another random tile
		}
    }

    void SpawnTutorialTiles (int number)
    {
		currentTilePrefab = Instantiate (Resources.Load ("Prefabs/Tiles/Tutorial_Tile_0" + number)) as GameObject; 
		currentTilePrefab.transform.SetParent(null);
		currentTilePrefab.SetActive (true);                       // Activate Tile Prefab
		currentTilePrefab.transform.position = new Vector3 (0, 0, tileLength * (number - 3));         // Move to start position
		tileList.Add(currentTilePrefab);                          // Add to list of tile prefabs to update
    }

    // Spawns random Tiles via choosing a number between 1 and 8
    void SpawnTile(string tileName = null)
	{
        if (tileName == null)
        {
            tileName = "Level_Tile_0" + UnityEngine.Random.Range(1, 9);
        }

        if (tileName == PlayerPrefs.GetString("JustSpawned") || tileName == PlayerPrefs.GetString("PreviouslySpawned"))
        {
            SpawnTile(); // Recursion is a good way to shorten this then a bunch of ifelse statements
        }
        else
        {
            currentTilePrefab = tileFactory.transform.FindChild(tileName).gameObject; // Localised Test change
            currentTilePrefab.transform.SetParent(null);
            currentTilePrefab.SetActive(true);                       // Activate Tile Prefab
            currentTilePrefab.transform.position = new Vector3(0, 0, 0);         // Move to start position
            tileList.Add(currentTilePrefab);                          // Add to list of tile prefabs to update

            // Store data for spawning
            PlayerPrefs.SetString("PreviouslySpawned", PlayerPrefs.GetString("JustSpawned"));
            PlayerPrefs.SetString("JustSpawned", tileName);

           
        }
    }
		
    // Update is called once per frame goes through list of tiles and moves them towards the creator.
    void Update ()
    {
        // This if statement stops the tiles motion (and score etc...) from occuring outside of run time
        // update needs to occur avaliably because there still needs to be calls during the run time
        if (gameManagerScript.GetRunState ())
        { 
            foreach (GameObject tile in tileList) 
            {
                tile.transform.Translate (new Vector3 (0, 0, -tileSpeed) * Time.deltaTime); // Move the tile list
            }
            // If last tile to spawn in the list is in place then spawn another tile.
            if (tileList [tileList.Count - 1].transform.position.z <= -tileLength) 
            {
                // Once list has at least 3 entries, every time a new one is added the first will move to TileFactory
                // This done because the user would never be able to see tiles dissapear behind them.
                if (tileList.Count >= 3) 
                {
                    GameObject tempA = tileList [0];           // Create temporary var to stop object reference corruption
                    tempA.transform.SetParent(tileFactory.transform); // Set parent to TileFactory
                    tempA.SetActive(false);
                    tempA.transform.position = Vector3.zero; // Set  back to origin
                    tileList.RemoveAt (0);                          // Remove old one from the List
                }
                SpawnTile();                              // Spawn another tile call the back of the line
            }
        }
    }
}
