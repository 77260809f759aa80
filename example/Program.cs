// The start: plays the engine's part, building the scene and reading typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Each button's handler lives here rather than on the Button, so a typed click looks it up;
	/// Build replaces the map on every scene build, leaving only the current scene's buttons in it.
	/// </summary>
	static Dictionary<Button, Action> clicks;
	/// <summary>
	/// Kept so the wait report can read the score and friends text without finding them again.
	/// </summary>
	static Text scoreText, friendsText;

	public static void Main ()
	{
		// The builder must be registered before LoadScene, which looks it up by name and runs it
		// at once.
		SceneManager.builders ["Game"] = Build;
		SceneManager.LoadScene ("Game");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Every command first plays one frame, so even the first click follows a frame in
			// which each behaviour's Start has run.
			PlayerLoop.Frame ();
			// The argument is everything after the first space: "wait 3" gives "3", and a line
			// with no space gives the whole line, since IndexOf returns -1.
			var arg = line.Substring (line.IndexOf (' ') + 1);
			if (line.StartsWith ("click ")) {
				// Find skips inactive objects, so a button built hidden answers "no button" until
				// something shows it.
				var button = GameObject.Find (arg)?.GetComponent<Button> ();
				if (button == null)
					Console.WriteLine ($"no button {arg} is shown");
				else
					try {
						// A handler's exception is printed, and the loop goes on with the next
						// command.
						clicks [button] ();
					} catch (Exception e) {
						Console.WriteLine (e);
					}
			} else if (line.StartsWith ("tilt "))
				Input.acceleration = new Vector3 (float.Parse (arg), 0, 0);
			else if (line.StartsWith ("wait ")) {
				// Each second asks for 60 frames, so "wait 3" plays 180 frames and "wait 0" plays
				// none; at timeScale 0 these frames pass no game time.
				for (var i = 0; i < float.Parse (arg) * 60; i++)
					PlayerLoop.Frame ();
				// Stars are counted only while the Stars object is live, as the Images that hold a
				// sprite.
				var stars = GameObject.Find ("Stars") != null ? $" stars {UnityEngine.Object.FindObjectsOfType<Image> ().Count (i => i.sprite != null)}" : "";
				var player = GameObject.Find ("Player")?.transform.position.ToString () ?? "gone";
				// Live buttons are listed in creation order, the order Build made them in.
				var buttons = string.Join (" ", UnityEngine.Object.FindObjectsOfType<Button> ().Select (b => b.gameObject.name));
				Console.WriteLine ($"score {scoreText.text}{stars} player {player} buttons {buttons} friends {friendsText.text}");
			}
		}
	}

	/// <summary>
	/// The handler is registered even for a hidden button, so the button works once it is shown.
	/// </summary>
	static Button AddButton (string name, bool shown, Action onClick)
	{
		var button = new GameObject (name).AddComponent<Button> ();
		clicks [button] = onClick;
		button.gameObject.SetActive (shown);
		return button;
	}

	public static void Build ()
	{
		clicks = new ();
		var deathCubes = new GameObject ("DeathCubes").AddComponent<ParticleSystem> ();
		var player = new GameObject ("Player");
		// At y 1 the unit cube rests on the ground, whose top is at 0.5.
		player.transform.position = new Vector3 (0, 1, 0);
		var movement = player.AddComponent<PlayerMovement> ();
		movement.rb = player.AddComponent<Rigidbody> ();
		// With drag 1 the stub keeps (1 - 1/60) of the velocity each frame at timeScale 1.
		movement.rb.drag = 1;
		player.AddComponent<BoxCollider> ();
		movement.forwardForce = 1500;
		movement.sideWaysForce = 1200;
		movement.deathCubes = deathCubes;
		movement.deathCubesPosition = deathCubes.transform;

		var camera = new GameObject ("Camera").AddComponent<FollowPlayer> ();
		camera.player = player.transform;
		camera.offset = new Vector3 (0, 2, -5);

		var ground = new GameObject ("Ground");
		// With width 10, the stub's overlap bound for sizes 1 and 10 is 5.5, so the player leaves
		// the ground once its x passes ±5.5.
		ground.transform.localScale = new Vector3 (10, 1, 1000);
		ground.AddComponent<BoxCollider> ();
		var generateGround = ground.AddComponent<GenerateGround> ();
		generateGround.deathCubes = deathCubes;
		generateGround.deathCubesPosition = deathCubes.transform;
		generateGround.playerPos = player.transform;
		generateGround.player = player;

		var spawner = new GameObject ("Spawner").AddComponent<SpawnObstacles> ();
		spawner.obstacles = new GameObject [3];
		for (var i = 0; i < 3; i++) {
			// Three templates at x -3, 0 and 3 are kept inactive, so neither physics nor finding
			// sees them.
			var obstacle = spawner.obstacles [i] = new GameObject ("Obstacle") { tag = "Obstacle" };
			obstacle.transform.position = new Vector3 (3 * i - 3, 1, 0);
			obstacle.AddComponent<Rigidbody> ().drag = 1;
			obstacle.AddComponent<BoxCollider> ();
			obstacle.AddComponent<ObstacleMovement> ().forwardForce = -600;
			obstacle.SetActive (false);
		}
		spawner.StartingTime = 1;
		spawner.timer = 1.5f;
		spawner.offset = new Vector3 (0, 0, 60);
		spawner.player = player.transform;

		var score = new GameObject ("Score");
		scoreText = score.AddComponent<Text> ();
		var showStars = score.AddComponent<ShowStars> ();
		showStars.starSprite = new Sprite ();
		showStars.starImages = Enumerable.Range (0, 4).Select (i => new GameObject ("Star").AddComponent<Image> ()).ToArray ();
		showStars.starCarrier = new GameObject ("Stars");
		// Hidden at first, so the report carries no stars field until the carrier is shown.
		showStars.starCarrier.SetActive (false);
		var scoreScript = score.AddComponent<ScoreScript> ();
		scoreScript.scoreText = scoreText;
		scoreScript.player = player.transform;

		var facebook = new GameObject ("Facebook");
		var facebookScript = facebook.AddComponent<FacebookScript> ();
		// The chained assignment lets the report read the same Text that is handed to the Facebook
		// script.
		facebookScript.friendsText = friendsText = facebook.AddComponent<Text> ();
		facebookScript.score = scoreText;

		var scoreScreen = new GameObject ("ScoreScreen").AddComponent<ScoreScreen> ();
		// Only Replay, Share and Login start hidden; their order here is the order in which the
		// report lists them.
		scoreScript.startButton = AddButton ("Start", true, scoreScript.StartButton);
		scoreScreen.replayButton = AddButton ("Replay", false, scoreScreen.Restart).gameObject;
		scoreScreen.shareButton = AddButton ("Share", false, facebookScript.Share).gameObject;
		scoreScreen.loginButton = AddButton ("Login", false, facebookScript.FacebookLogin).gameObject;
		AddButton ("Logout", true, facebookScript.FacebookLogout);
		AddButton ("Request", true, facebookScript.FacebookGameRequest);
		AddButton ("Invite", true, facebookScript.FacebookInvite);
		AddButton ("Friends", true, facebookScript.GetFriendsPlayingThis);
	}
}
