using UnityEngine;

public class ScoreHandler : MonoBehaviour
{
    private GameManagerScript gameManagerScript; // Reference to gameManagerScript
    private int distanceScore;                   // Score from distance traveled
    private int consecutiveRingCount;            // Count of consecutive rings collected
    private int ringValue = 100;                 // Set value that player earns per ring
    private int distanceScoreMult = 1;           // Multiplyer of distanceScore
    private int ringScore;                       // Score from collecting rings
    private int playerScore;                     // Total player score (ringScore + distanceScore)
    private string currentMultiplier;            // Multiplyer in string format for use in score display

    // At game start get script references and start counting distance score
    void Start()
    {
        gameManagerScript = GameObject.Find ("GameManager").GetComponent<GameManagerScript> ();    // Reference to gameManagerScript
        InvokeRepeating ("AddDistanceScore", 0.1f, 0.1f);                                           // Start distance score
    }

    // Add distance score multiplied by current multiplier if in game
    public void AddDistanceScore()
    {
        if (gameManagerScript.GetRunState())           // If gameRunning is true
        {
            distanceScore += distanceScoreMult;        // distanceScore plus distanceScoreMult
        }
    }

    // Return player multiplier for use in UI/score display
    public string PlayerMultiplyer()               
    {
        return currentMultiplier;                  
    }

    public int PlayerScoreSpeed()
    {
        return playerScore;
    }
    // Return player score for use in UI/score display
    public string PlayerScore()                    
    {
        return playerScore.ToString ();              // return playerScore (as string
    }


    // When ring is collected add ring value to ringScore and increase consecutive ring count by 1 for multiplier
    public void HitRing()                          
    {
        ringScore += ringValue;                    // ringScore plus ringValue (100 for standard multi, 200 for 2nd multi etc...
        consecutiveRingCount += 1;                 // consecutiveRingCount plus 1
        MultiplierHandler();                       // Activate MultiplierHandler
    }

    // When going through anything other then a ring reset consecutive ring count
    public void CountReset()                       
    {
        consecutiveRingCount = 0;                  // consecutiveRingCount returns to 0
        MultiplierHandler();                       // Activate MultiplierHandler to reset the multiplier
    }

    // When death occurs reset both scores and ring count for multi
    public void RespawnScoreReset()                
    {
        ringScore = 0;                             // ringScore returns to 0
        distanceScore = 0;                         // distanceScore returns to 0
        CountReset ();                             // Activate consequtiveCountReset()
    }

    // test
    public void Test ()
    {
        playerScore += 100;                        // test
    }

    // Consolidate all scoring to useable single value
    public void ScoreConsolidation ()
    {
        playerScore = distanceScore + ringScore;   // Player score is adding ringScore and distanceScore
    }

    // Handler for value of different multies
    void MultiplierHandler ()
    {
        switch (consecutiveRingCount) {
        case 3 :                                   // When consecutiveRingCount = 3
            ringValue = 200;                       // Set ringValue to 200
            distanceScoreMult = 5;                 // set distanceScoreMult to 5
            currentMultiplier = "x2";              // Set currentMultiplier to "x2" for display
            break;
        case 6:                                    // When consecutiveRingCount = 6
            ringValue = 300;                       // Set ringValue to 300
            distanceScoreMult = 10;                // set distanceScoreMult to 10
            currentMultiplier = "x3";              // Set currentMultiplier to "x3" for display
            break;
        case 9:                                    // When consecutiveRingCount = 9
            ringValue = 400;                       // Set ringValue to 400
            distanceScoreMult = 15;                // set distanceScoreMult to 15
            currentMultiplier = "x4";              // Set currentMultiplier to "x4" for display
            break;
        case 12:                                   // When consecutiveRingCount = 12
            ringValue = 500;                       // Set ringValue to 500
            distanceScoreMult = 20;                // set distanceScoreMult to 20
            currentMultiplier = "x5";              // Set currentMultiplier to "x5" for display
            break;
        case 14:                                   // When consecutiveRingCount = 14
            ringValue = 600;                       // Set ringValue to 600
            distanceScoreMult = 25;                // set distanceScoreMult to 25
            currentMultiplier = "x6";              // Set currentMultiplier to "x6" for display
            break;
        case 16:                                    // When consecutiveRingCount = 16
            ringValue = 700;                       // Set ringValue to 700
            distanceScoreMult = 30;                // set distanceScoreMult to 30
            currentMultiplier = "x7";              // Set currentMultiplier to "x7" for display
            break;
        case 18:                                    // When consecutiveRingCount = 18
            ringValue = 800;                       // Set ringValue to 800
            distanceScoreMult = 35;                // set distanceScoreMult to 35
            currentMultiplier = "x8";              // Set currentMultiplier to "x8" for display
            break;
        case 21:                                    // When consecutiveRingCount = 21
            ringValue = 900;                       // Set ringValue to 900
            distanceScoreMult = 40;                // set distanceScoreMult to 40
            currentMultiplier = "x9";              // Set currentMultiplier to "x9" for display
            break;
        case 1 :                                   // When consecutiveRingCount = 1 or using reset
            ringValue = 100;                       // Set ringValue to 100
            distanceScoreMult = 1;                 // Set distanceScoreMult to 1
            currentMultiplier = " ";               // Set currentMultiplier to " " for display
            break;
        case 0 :                                   // When consecutiveRingCount = 0 or using reset
            ringValue = 100;                       // Set ringValue to 100
            distanceScoreMult = 1;                 // Set distanceScoreMult to 1
            currentMultiplier = " ";               // Set currentMultiplier to " " for display
            break;
        }
        ScoreConsolidation ();                     // Call scoreConsolidation
    }

    // Called every frame for score update
    void Update ()
    {
        ScoreConsolidation ();                    // Calls ScoreConsolidation
        if (!gameManagerScript.GetRunState ())    // If game is not running
        {
            currentMultiplier = null;             // Sets currentMultiplier to null.
        }
    }

}
