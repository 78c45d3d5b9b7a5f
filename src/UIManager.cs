using UnityEngine;
using UnityEngine.UI;


public class UIManager : MonoBehaviour
{
    private Text scoreText;                           // For myself to populate the ingame in-run UI 
    private ScoreHandler scoreHandler;
    private string uiScore;                           // Passing from scorehandler
    private string uiMult;                            // Passing from scorehandler

    // Menu / Intro stuff
    private Animator playAnim;                        // Play button animator for main menu
    private Animator inGame;                          // in game animIDs
    private int playerTut;                            // current Tut step
    private Text tutText;                             // Text reference for setting Tutorial Text
    private Color tutTextColour;                      // Colour of tutText
    private Text multText;                            // Text for multi display

    // Awake method needed to be removed as it was causing a bug with text being nullReference.
    void Start ()
    {
        playerTut = 0;                                // Sets playerTut to 0
		scoreText = GameObject.Find("ScoreText").GetComponent<Text>();
        scoreHandler = GameObject.Find("GameManager").GetComponent<ScoreHandler>();

        playAnim = GameObject.Find("Canvas").transform.FindChild("Main Menu").GetComponent<Animator>(); // Find animator for play button
        tutText = GameObject.Find ("Canvas").transform.FindChild("Tutorial Text").FindChild("Text").GetComponent<Text> (); // Find TEXT for updating tutorial text
        tutTextColour.a = 0;                          // Sets alpha of tutTextColour to 0
        multText = GameObject.Find ("Canvas").transform.FindChild ("Game UI").FindChild("MultText").GetComponent<Text> (); // Find TEXT for score multi
        inGame = GameObject.Find ("Canvas").transform.FindChild("Game UI").GetComponent<Animator>();
    }

    // Counter for player tut step using a manually assigned hit box that finds this method.
    public void TutCount ()
    {
        playerTut += 1;
    }

    // RESET Method for reset yg player scoreboard
    public void UIScoreReset ()
    {
        uiScore = null;
        uiMult = null;
    }

    // Boring but effective text method for updating the tutorial///
    public void Tutorial ()
    {
        print("Playertut " + playerTut);
        if (playerTut == 1 && tutText.text != "Move the mouse to move the bird around") {
            tutText.text = "Move the mouse to move the bird around"; 
        } 
            
        if (playerTut == 2 && tutText.text != "Fly the bird throught the rings to get points") {
            tutText.text = "Fly the bird throught the rings to get points";
        } 

        if (playerTut == 3 && tutText.text != "Avoid the obsticals to keep on flying") {
            tutText.text = "Avoid the obsticals to keep on flying";
        } 

        if (playerTut == 4) {
            tutText.text = null;
        } 
    }

    // Button controll methods using animator handles to send bools.
    // These set animation states, as you need to press enter to have the animator react please note the animator need a valid enter state.
    public void PlayPressed ()
    {
        playAnim.SetBool ("isPlayPressed", true);
        inGame.SetBool ("isGamePlaying", true);
        inGame.SetBool ("isRetrying", false);
    }

    public void GameOver ()
    {
        inGame.SetBool ("isGameOver", true);
        inGame.SetBool ("isRetrying", false);
    }

    public void Retry ()
    {
        print("1");
        inGame.SetBool ("isRetrying", true);
        inGame.SetBool ("isGameOver", false);
    }


    // Update is called once per frame
    void Update ()
    {
        // Ensures that the UI is up to date with scorehandler
        uiMult = scoreHandler.PlayerMultiplyer();
        uiScore = scoreHandler.PlayerScore ();
        scoreText.text = uiScore;
        multText.text = uiMult; // A multipler display
        // Update for tute text
        Tutorial ();
    }


}
