// The host's part, which Unity and its scene do in the game: builds the scene in code, runs frames,
// and turns typed commands into the mouse, keys, touches and buttons. Art is left out.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main(string[] args)
	{
		// Any argument equal to "--mobile" turns on the mobile platform, wherever it appears; all
		// other arguments are ignored.
		Build(Array.IndexOf(args, "--mobile") >= 0);
		// Reads until standard input ends, when ReadLine gives null, and writes exactly one reply
		// line per input line.
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			Console.WriteLine(Command(line));
		}
	}

	// Builds the scene with the names that the scripts look up, and runs its first frame.
	public static void Build(bool mobile)
	{
		// Clears every object and all static state first, so calling Build again starts an empty
		// scene and GameObject.Find cannot return leftovers.
		Engine.Reset();
		Application.isMobilePlatform = mobile;

		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<GameManagerScript>();
		TileSpawner spawner = manager.AddComponent<TileSpawner>();
		spawner.minSpeed = 20;
		spawner.maxSpeed = 60;
		manager.AddComponent<ScoreHandler>();

		GameObject padCamera = new GameObject("Touchpad Camera");
		padCamera.AddComponent<Camera>();

		GameObject bird = new GameObject("Bird");
		bird.transform.position = new Vector3(0, 3, 0);
		BirdFlying flying = bird.AddComponent<BirdFlying>();
		flying.xPos = 5;
		// The pad sits under "Touchpad Camera" because the controller's ParentCamera reads the
		// Camera on its parent.
		flying.MovementJoystick = Child(padCamera, "Touchpad", Vector3.zero).AddComponent<CNThrowableTouchpad>();
		bird.AddComponent<BirdManager>();
		bird.AddComponent<Rigidbody>();
		bird.AddComponent<ConstantForce>();
		// The bird's Rigidbody is on the parent, and trigger checks walk up the parents to find
		// one, so this child's sphere (radius 0.5) counts as moving and receives trigger messages.
		GameObject collider = Child(bird, "Collider", Vector3.zero);
		collider.tag = "Player";
		collider.AddComponent<SphereCollider>();
		collider.AddComponent<ObstacleManager>();
		collider.AddComponent<ForceArea>();
		Child(bird, "birdMain_idle_v01", Vector3.zero).AddComponent<Animator>();

		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 5, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>().distance = 10;

		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<UIManager>();
		Child(canvas, "Main Menu", Vector3.zero).AddComponent<Animator>();
		Child(Child(canvas, "Tutorial Text", Vector3.zero), "Text", Vector3.zero).AddComponent<Text>();
		GameObject gameUi = Child(canvas, "Game UI", Vector3.zero);
		gameUi.AddComponent<Animator>();
		Child(gameUi, "MultText", Vector3.zero).AddComponent<Text>();
		Child(gameUi, "ScoreText", Vector3.zero).AddComponent<Text>();

		GameObject factory = new GameObject("TileFactory");
		// Tile makes each one inactive, so Find skips these eight and their scripts get no
		// messages until they are activated.
		for (int i = 1; i <= 8; i++)
		{
			Tile("Level_Tile_0" + i, bird.transform).transform.SetParent(factory.transform);
		}

		// After the loop this holds Tutorial_Tile_03, the last one created, which the step loop
		// fills; tiles 01 and 02 stay empty and are only registered for Resources.Load.
		GameObject tutorial = null;
		for (int i = 1; i <= 3; i++)
		{
			tutorial = new GameObject("Tutorial_Tile_0" + i);
			tutorial.SetActive(false);
			Resources.Add("Prefabs/Tiles/Tutorial_Tile_0" + i, tutorial);
		}
		// Tutorial_Tile_03 lies ahead of the bird at start: three steps across the flight area, then the end.
		for (int i = 1; i <= 4; i++)
		{
			GameObject step = Child(tutorial, "Tutorial Step", new Vector3(0, 3.5f, 40 * i));
			// Steps 1 to 3, at z 40, 80 and 120, are tagged tutTrigger, and step 4, at z 160, is
			// tagged tutOver.
			step.tag = i < 4 ? "tutTrigger" : "tutOver";
			step.AddComponent<SphereCollider>().radius = 10;
		}

		Engine.RunFrame();
	}

	// Every level tile has this layout along its 249.7 units: a force area, a ring with its miss area
	// beside it, and an obstacle in the bird's starting line.
	private static GameObject Tile(string name, Transform bird)
	{
		GameObject tile = new GameObject(name);
		tile.SetActive(false);
		Child(tile, "Force Area", new Vector3(0, 3.5f, 50)).AddComponent<SphereCollider>().radius = 7.5f;
		GameObject ring = Child(tile, "Ring", new Vector3(4, 3, 100));
		// Trigger bounds are boxes, so the ring spans x 2.5 to 5.5 and the missed area x -5 to 1;
		// they do not overlap.
		ring.AddComponent<SphereCollider>().radius = 1.5f;
		RingManager rings = ring.AddComponent<RingManager>();
		rings.target = bird;
		rings.speed = 2;
		for (int i = -1; i <= 1; i++)
		{
			Child(ring, "Ring Bird", new Vector3(i, 1.5f, 0)).AddComponent<Animator>();
		}
		GameObject missed = Child(tile, "Missed Area", new Vector3(-2, 3, 100));
		missed.AddComponent<SphereCollider>().radius = 3;
		missed.AddComponent<RingMissedArea>();
		GameObject obstacle = Child(tile, "Obstacle", new Vector3(0, 3, 180));
		obstacle.tag = "Obsticle";
		obstacle.AddComponent<SphereCollider>().radius = 2;
		return tile;
	}

	private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		// SetParent keeps the world position, so the local offset must be set after it; set
		// before, it would be turned into a different offset.
		child.transform.SetParent(parent.transform);
		child.transform.localPosition = localPosition;
		return child;
	}

	// One command, then the status line, or one line saying what was wrong with the command.
	public static string Command(string line)
	{
		// Blank or all-space input gives no words, which makes the switch key "" and falls to
		// "unknown command".
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = new float[words.Length];
		for (int i = 1; i < words.Length; i++)
		{
			// Every argument except key's is parsed before the argument count is checked, so "play
			// x" replies "bad number: x"; decimals must use a point, as in "1.5".
			if (words[0] != "key" && !float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
			{
				return "bad number: " + words[i];
			}
		}
		GameManagerScript game = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
		BirdFlying bird = GameObject.Find("Bird").GetComponent<BirdFlying>();
		// The key joins the verb and its argument count, e.g. "mouse 0.5 -1" becomes "mouse 2"; a
		// wrong count goes to the default.
		switch (words.Length == 0 ? "" : words[0] + " " + (words.Length - 1))
		{
			// These four commands and mouse run no frame; the next frame comes with a later key,
			// touch, lift or wait.
			case "play 0":
				game.StartGame();
				break;
			case "retry 0":
				game.Respawn();
				break;
			case "faster 0":
				bird.IncreaseSensitivity();
				break;
			case "slower 0":
				bird.DecreaseSensitivity();
				break;
			case "mouse 2":
				Input.SetAxis("Mouse X", numbers[1]);
				Input.SetAxis("Mouse Y", numbers[2]);
				break;
			case "key 1":
				// The name must match exactly, so "e" is rejected while "E" is accepted.
				if (!Enum.IsDefined(typeof(KeyCode), words[1]))
				{
					return "unknown key: " + words[1];
				}
				KeyCode key = Enum.Parse<KeyCode>(words[1]);
				// The press and the release each get one frame, so GetKeyDown is true in the first
				// frame and GetKeyUp in the second.
				Input.SetKey(key, true);
				Engine.RunFrame();
				Input.SetKey(key, false);
				Engine.RunFrame();
				break;
			case "touch 2":
				// Every touch here has fingerId 0, so SetTouch replaces the single touch: "touch
				// 10 20" begins it and a following "touch 30 20" moves it.
				TouchPhase phase = Input.touches.Length == 0 ? TouchPhase.Began : TouchPhase.Moved;
				Input.SetTouch(new Touch { position = new Vector2(numbers[1], numbers[2]), phase = phase });
				Engine.RunFrame();
				break;
			case "lift 0":
				foreach (Touch touch in Input.touches)
				{
					Input.SetTouch(new Touch { fingerId = touch.fingerId, position = touch.position, phase = TouchPhase.Ended });
				}
				Engine.RunFrame();
				break;
			case "wait 1":
				// Each second is 60 frames, rounded, so "wait 0.5" runs 30 frames; zero or a
				// negative value runs none.
				for (int frame = 0; frame < Math.Round(numbers[1] * 60); frame++)
				{
					Engine.RunFrame();
				}
				break;
			default:
				return "unknown command: " + line;
		}
		return Status();
	}

	public static string Status()
	{
		Transform canvas = GameObject.Find("Canvas").transform;
		Animator menu = canvas.FindChild("Main Menu").GetComponent<Animator>();
		Animator gameUi = canvas.FindChild("Game UI").GetComponent<Animator>();
		return string.Format(CultureInfo.InvariantCulture,
			"score={0} mult={1} tutorial=\"{2}\" bird={3} camera={4} timeScale={5} isPlayPressed={6} isGamePlaying={7} isGameOver={8} isRetrying={9} JustSpawned={10} PreviouslySpawned={11}",
			Shown("ScoreText"), Shown("MultText"), Shown("Text"), Place("Bird"), Place("Main Camera"), Time.timeScale,
			menu.GetBool("isPlayPressed"), gameUi.GetBool("isGamePlaying"), gameUi.GetBool("isGameOver"), gameUi.GetBool("isRetrying"),
			PlayerPrefs.GetString("JustSpawned"), PlayerPrefs.GetString("PreviouslySpawned"));
	}

	/// <summary>
	/// Find skips inactive objects, so the named object must be active in the hierarchy.
	/// </summary>
	public static string Shown(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	private static string Place(string name)
	{
		// A position of (0, 3, 0) prints as "(0.00, 3.00, 0.00)".
		Vector3 position = GameObject.Find(name).transform.position;
		return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", position.x, position.y, position.z);
	}
}
