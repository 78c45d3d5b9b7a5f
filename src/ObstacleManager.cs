/*
 * Sends the bird's trigger hits onward by tag. Obstacles end the game, tutorial triggers advance
 * the tutorial count, and the tutorial end also notifies the tile spawner.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
	
	private GameObject bird;
	private BirdFlying birdFlying;
	private GameManagerScript gm;


    private UIManager tutUI;
    private TileSpawner tileSpawner;
    


    void Start()
	{

		this.bird = GameObject.Find("Bird");
        this.tutUI = GameObject.Find("Canvas").GetComponent<UIManager>();
        this.birdFlying = this.bird.GetComponent<BirdFlying>();
		this.gm = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
        this.tileSpawner = GameObject.Find("GameManager").GetComponent<TileSpawner>();
	}
	
	void OnTriggerEnter(Collider col)
	{
		// Tags must match these strings exactly; each collider carries one tag, so at most one
		// branch runs.
		if (col.tag == "Obsticle")
		{
			this.gm.KillBird();
		}
        
        if (col.tag == "tutTrigger")
        {
            this.tutUI.TutCount();
        }
        if (col.tag == "tutOver")
        {
			this.tileSpawner.TutActive();
            this.tutUI.TutCount();
        }
	}
	
	void Update()
	{
		
	}
}
