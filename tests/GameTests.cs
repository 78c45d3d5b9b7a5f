/*
 * Each test rebuilds the scene and sends commands such as "play", "mouse", "wait", "key", "touch"
 * and "retry" through Host. It then checks positions, animator flags, PlayerPrefs entries and
 * shown texts. Some tests also call HitRing, DropTarget or ForceActive between commands to reach a
 * state quickly. The name-based helpers below throw if an object is missing or inactive, so each
 * one only looks up objects the test expects to be live.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's state is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene through its commands, as a player types them.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from a freshly built scene;
	/// the touchpad test builds again with true.
	/// </summary>
	public GameTests()
	{
		Host.Build(false);
	}

	private static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			// A reply that doesn't begin with "score=" fails the test at that command, so later
			// commands in the list never run.
			Assert.StartsWith("score=", Host.Command(command));
		}
	}

	private static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	private static int Score()
	{
		// Throws if ScoreText doesn't hold an integer, for example while it is hidden.
		return int.Parse(Host.Shown("ScoreText"));
	}

	private static Vector3 Position(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	private static bool Flag(string animator, string flag)
	{
		// Animators are found by name among Canvas's children, such as "Main Menu" and "Game UI".
		return GameObject.Find("Canvas").transform.FindChild(animator).GetComponent<Animator>().GetBool(flag);
	}

	private static float TileZ()
	{
		// Before the first spawn, JustSpawned is empty, so the third tutorial tile gives the
		// reference depth.
		return Position(PlayerPrefs.GetString("JustSpawned") == "" ? "Tutorial_Tile_03(Clone)" : PlayerPrefs.GetString("JustSpawned")).z;
	}

	[Fact]
	public void PlayStartsTheRunFromTheMenu()
	{
		Assert.Equal(1200, Screen.width);
		Assert.Equal(1920, Screen.height);
		// Tiles don't move while the menu is up, so the depth is unchanged after a second.
		float z = TileZ();
		Run("wait 1");
		Assert.Equal(z, TileZ());
		Assert.False(Flag("Main Menu", "isPlayPressed"));

		Run("play", "wait 1");
		Assert.True(Flag("Main Menu", "isPlayPressed"));
		Assert.True(Flag("Game UI", "isGamePlaying"));
		Assert.Equal(1f, Time.timeScale);
		// One second of play moves the tiles 20 units toward negative z, checked to one decimal.
		Assert.Equal(z - 20, TileZ(), 1);
		Assert.True(Position("Main Camera").y < 5);
	}

	[Fact]
	public void MouseSteersTheBird()
	{
		Animator bird = Find<Animator>("birdMain_idle_v01");
		Run("play", "mouse 1 0.5", "wait 1");
		Assert.Equal(3f, Position("Bird").x, 2);
		Assert.Equal(4.5f, Position("Bird").y, 2);
		Assert.True(bird.GetBool("isMovingVerticle"));
		Assert.False(bird.GetBool("isMovingLeft"));

		// Input that becomes purely horizontal clears the vertical flag and sets the left flag
		// within 0.1 s.
		Run("mouse 2 0", "wait 0.1");
		Assert.False(bird.GetBool("isMovingVerticle"));
		Assert.True(bird.GetBool("isMovingLeft"));
	}

	[Fact]
	public void BirdAndCameraStayInsideTheirBounds()
	{
		Run("play", "mouse 100 100", "wait 1");
		// Out-of-range input pins the bird to the corners of its box, x from -5 to 5 and y from 0
		// to 7; the camera never drops below y 3.
		Assert.Equal(new Vector3(5, 7, 0), Position("Bird"));
		Run("mouse -100 -100", "wait 3");
		Assert.Equal(new Vector3(-5, 0, 0), Position("Bird"));
		Assert.Equal(3f, Position("Main Camera").y);
		Assert.InRange(Position("Main Camera").x, -5f, 0f);
	}

	[Fact]
	public void TouchpadSteersOnMobileAndItsThrowDecays()
	{
		Host.Build(true);
		CNThrowableTouchpad pad = Find<CNThrowableTouchpad>("Touchpad");
		Run("play", "mouse 100 100", "touch 100 100", "touch 300 100");
		// A 200-pixel drag reads 0.9 on x. Each lift decays it by a factor of 0.9, giving 0.81,
		// and after a second it reaches zero.
		Assert.Equal(0.9f, pad.CurrentAxisValues.x, 4);
		Run("lift");
		Assert.Equal(0.81f, pad.CurrentAxisValues.x, 4);
		Run("wait 1");
		Assert.Equal(Vector2.zero, pad.CurrentAxisValues);
		Assert.InRange(Position("Bird").x, 0.4f, 0.5f);
		Assert.Equal(3f, Position("Bird").y);
	}

	[Fact]
	public void SensitivityButtonsChangeTheSpeed()
	{
		Run("play", "mouse 1 0", "faster", "wait 1");
		// The 3.06 is 2% above the 3 of the plain mouse test. Two steps slower then move the bird
		// back about 2.94, leaving 0.12.
		Assert.Equal(3.06f, Position("Bird").x, 2);
		Run("slower", "slower", "mouse -1 0", "wait 1");
		Assert.Equal(0.12f, Position("Bird").x, 2);
	}

	[Fact]
	public void CameraFollowsTheBirdUntilDropped()
	{
		Run("play", "mouse 1 1", "wait 1");
		Vector3 camera = Position("Main Camera");
		// The camera lags behind the bird on x and stays 10 units behind it on z.
		Assert.InRange(camera.x, 0.1f, Position("Bird").x);
		Assert.Equal(Position("Bird").z - 10, camera.z);

		Find<CameraFollow>("Main Camera").DropTarget();
		Run("wait 1");
		Assert.Equal(camera, Position("Main Camera"));
	}

	[Fact]
	public void TilesComeFromTheFactoryAndGoBack()
	{
		Assert.NotNull(GameObject.Find("Tutorial_Tile_01(Clone)"));
		Transform factory = GameObject.Find("TileFactory").transform;
		List<string> spawned = new List<string>();
		string last = "/";
		Run("play", "mouse 1 0");
		// Samples once a second for 300 seconds. A spawn is recorded only when the
		// JustSpawned/PreviouslySpawned pair changes, and "/" matches the empty pair before any
		// spawn.
		for (int second = 0; second < 300; second++)
		{
			Run("wait 1");
			string pair = PlayerPrefs.GetString("JustSpawned") + "/" + PlayerPrefs.GetString("PreviouslySpawned");
			if (pair != last)
			{
				spawned.Add(PlayerPrefs.GetString("JustSpawned"));
				last = pair;
			}
		}
		Assert.InRange(spawned.Count, 30, 40);
		for (int i = 1; i < spawned.Count; i++)
		{
			// Each tile differs from the up to two entries before it: for i = 1 that is entry 0,
			// and later it is entries i-2 and i-1.
			Assert.DoesNotContain(spawned[i], spawned.GetRange(System.Math.Max(0, i - 2), System.Math.Min(i, 2)));
		}
		Assert.Null(GameObject.Find("Tutorial_Tile_01(Clone)"));
		// Eight level tiles and three tutorial copies, less the three in play.
		Assert.Equal(8 + 3 - 3, factory.childCount);
		// Returned tiles wait in the factory inactive and at the origin.
		for (int i = 0; i < factory.childCount; i++)
		{
			Assert.False(factory.GetChild(i).gameObject.activeSelf);
			Assert.Equal(Vector3.zero, factory.GetChild(i).position);
		}

		Transform tile = GameObject.Find(PlayerPrefs.GetString("JustSpawned")).transform;
		float z = tile.position.z;
		Run("wait 1");
		// By now the tiles move faster than 20.5 units per second, above the 20 of the first
		// second.
		Assert.True(z - tile.position.z > 20.5f);
	}

	[Fact]
	public void TutorialStepsThroughItsTexts()
	{
		// Each tutorial text stays for two seconds, and the Text object is gone after the last
		// one.
		Run("play", "wait 2");
		Assert.Equal("Move the mouse to move the bird around", Host.Shown("Text"));
		Run("wait 2");
		Assert.Equal("Fly the bird throught the rings to get points", Host.Shown("Text"));
		Run("wait 2");
		Assert.Equal("Avoid the obsticals to keep on flying", Host.Shown("Text"));
		Run("wait 2");
		Assert.Null(Host.Shown("Text"));

		float z = TileZ();
		Run("wait 1");
		Assert.True(z - TileZ() > 20.02f);
	}

	[Fact]
	public void RingScoresAndItsBirdsTurnAndComeBack()
	{
		// Sixteen seconds of steering right brings a ring tile into play.
		Run("play", "mouse 1 0", "wait 16");
		Transform bird = GameObject.Find(PlayerPrefs.GetString("JustSpawned")).transform.FindChild("Ring").GetChild(0);
		Vector3 start = bird.localPosition;
		Run("key E");
		Assert.NotEqual(Vector3.forward, bird.forward);

		int before = Score();
		Run("wait 2");
		// Two seconds of distance at 10 per second plus 100 for the ring gives about 120.
		Assert.InRange(Score() - before, 118, 122);
		// A streak of one shows a blank multiplier, not null.
		Assert.Equal(" ", Host.Shown("MultText"));
		Vector3 away = bird.localPosition - start;
		Assert.True(away.x * away.x + away.y * away.y + away.z * away.z > 1, "the birds fly away before they come back");
		Run("wait 3");
		Assert.Equal(start, bird.localPosition);
	}

	[Fact]
	public void MissedRingResetsTheMultiplier()
	{
		ScoreHandler score = Find<ScoreHandler>("GameManager");
		Run("play", "wait 16");
		// Three rings in a row show x2, and the later missed ring clears it back to blank.
		score.HitRing();
		score.HitRing();
		score.HitRing();
		Run("wait 0.1");
		Assert.Equal("x2", Host.Shown("MultText"));

		Run("wait 2");
		Assert.Equal(" ", Host.Shown("MultText"));
		int before = Score();
		Run("wait 1");
		// Without the multiplier the score grows at the base 10 per second.
		Assert.InRange(Score() - before, 9, 11);
	}

	[Fact]
	public void ScoreGrowsWithDistanceAndShowsTheMultiplier()
	{
		Run("play", "wait 1.05");
		Assert.Equal("10", Host.Shown("ScoreText"));
		Assert.Null(Host.Shown("MultText"));
		Run("wait 1");
		Assert.Equal("20", Host.Shown("ScoreText"));
	}

	[Fact]
	public void MultiplierStepsWithTheStreak()
	{
		ScoreHandler score = Find<ScoreHandler>("GameManager");
		Run("play");
		string shown = "";
		for (int ring = 1; ring <= 22; ring++)
		{
			score.HitRing();
			shown += score.PlayerMultiplyer() + ",";
		}
		// Rings one and two show blank and rings three to five show x2. Later steps come every two
		// or three rings, as the string spells out.
		Assert.Equal(" , ,x2,x2,x2,x3,x3,x3,x4,x4,x4,x5,x5,x6,x6,x7,x7,x8,x8,x8,x9,x9,", shown);
		Assert.Equal("9900", score.PlayerScore());
		Run("wait 1.05");
		// After 1.05 s of play the displayed score is 400 above the 9900 from rings.
		Assert.Equal("10300", Host.Shown("ScoreText"));
	}

	[Fact]
	public void RingMetByAColliderNotTaggedPlayerDoesNotScore()
	{
		// With the tag removed, passing the ring gives no multiplier, and the score after 19 s is
		// distance alone.
		GameObject.Find("Collider").tag = "Untagged";
		Run("play", "mouse 1 0", "wait 19");
		Assert.Null(Host.Shown("MultText"));
		Assert.InRange(Score(), 185, 191);
	}

	[Fact]
	public void ObstacleEndsTheGame()
	{
		// With no steering, an obstacle ends the game within 23 seconds.
		Run("play", "wait 23");
		Assert.True(Flag("Game UI", "isGameOver"));
		Assert.Equal(0f, Time.timeScale);
		Vector3 bird = Position("Bird");
		Vector3 camera = Position("Main Camera");
		string score = Host.Shown("ScoreText");
		// With timeScale at 0, input and time move neither the bird, the camera nor the score.
		Run("mouse 1 1", "wait 1");
		Assert.Equal(bird, Position("Bird"));
		Assert.Equal(camera, Position("Main Camera"));
		Assert.Equal(score, Host.Shown("ScoreText"));
	}

	[Fact]
	public void RetryAfterTheKKeyStartsAgain()
	{
		ScoreHandler score = Find<ScoreHandler>("GameManager");
		Run("play", "wait 1");
		score.HitRing();
		score.HitRing();
		score.HitRing();
		Run("key K");
		Assert.True(Flag("Game UI", "isGameOver"));
		Assert.Equal(0f, Time.timeScale);

		float z = TileZ();
		// Retry clears the streak and score, restarts the tiles at 20 units in the first second,
		// and gives steering back.
		Run("retry", "mouse 1 0", "wait 1");
		Assert.True(Flag("Game UI", "isRetrying"));
		Assert.False(Flag("Game UI", "isGameOver"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(" ", Host.Shown("MultText"));
		Assert.InRange(Score(), 9, 11);
		Assert.Equal(z - 20, TileZ(), 1);
		Assert.Equal(3f, Position("Bird").x, 2);
	}

	[Fact]
	public void PauseFreezesAndResumeSteersAgain()
	{
		// P toggles pause: the first press freezes time and steering, the second resumes both.
		Run("play", "wait 1", "key P");
		Assert.Equal(0f, Time.timeScale);
		float z = TileZ();
		Run("mouse 1 0", "wait 1");
		Assert.Equal(z, TileZ());
		Assert.Equal(0f, Position("Bird").x);

		Run("key P", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.InRange(Position("Bird").x, 2.9f, 3.1f);
		Assert.True(Position("Main Camera").x > 0.1f);
	}

	[Fact]
	public void ForceAreaKnowsOnlyItsOwnColliderAndTheForceSwitches()
	{
		ForceArea area = Find<ForceArea>("Collider");
		Run("play", "mouse 1 0");
		// Polls every 0.02 s until the tutorial text appears, so the later waits are timed from
		// the start of the tutorial.
		while (Host.Shown("Text") == null)
		{
			Run("wait 0.02");
		}
		Assert.False(area.InsideCollider());
		Run("wait 12.5");
		Assert.False(area.InsideCollider());
		Run("wait 1");
		Assert.True(area.InsideCollider());
		Run("wait 1");
		Assert.False(area.InsideCollider());

		Rigidbody body = Find<Rigidbody>("Bird");
		// Turning the force off also zeroes the vertical velocity but keeps x and z.
		body.velocity = new Vector3(1, 2, 3);
		Find<BirdManager>("Bird").ForceActive(false);
		Assert.False(Find<ConstantForce>("Bird").enabled);
		Assert.Equal(new Vector3(1, 0, 3), body.velocity);
		Find<BirdManager>("Bird").ForceActive(true);
		Assert.True(Find<ConstantForce>("Bird").enabled);
	}
}
