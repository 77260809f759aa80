/*
 * Drives the game through Program.Main with scripted console input, then checks both the printed
 * reports and the scene the run leaves behind. Play redirects the console, so Main returns once
 * its commands run out, and a test can go on playing frames by hand on the last scene built.
 * Static state such as Time.timeScale, the FB flags and PlayerMovement.died outlives a run and is
 * not reset by the stub's LoadScene, so a later test starts from whatever an earlier one left.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {

	static string Play (string commands)
	{
		var output = new StringWriter ();
		// Main writes through Console, so swapping Out and In captures its reports and feeds it
		// the commands; Main returns when ReadLine reaches the end of the string.
		Console.SetOut (output);
		Console.SetIn (new StringReader (commands));
		Program.Main ();
		return output.ToString ();
	}

	static void Frames (int count)
	{
		for (var i = 0; i < count; i++)
			PlayerLoop.Frame ();
	}

	[Fact]
	public void StartRunsThePlayerAndMovingObstaclesWhileScoreCameraAndGroundFollow ()
	{
		var output = Play ("click Start\ntilt 0\nwait 3");
		var player = GameObject.Find ("Player").transform.position;
		// The report lists Logout first, so Start is gone, and the score reads the player's z
		// rounded to a whole number.
		Assert.Contains ($"score {player.z:0} player {player} buttons Logout ", output);
		Assert.True (player.z > 40 && GameObject.Find ("Ground").transform.position.z == player.z && GameObject.Find ("Camera").transform.position.z == player.z - 5);
		// Only spawned copies count, since the inactive templates are not found; x % 3 == 0 keeps
		// the copies that sit in the three lanes.
		Assert.Equal (2, UnityEngine.Object.FindObjectsOfType<ObstacleMovement> ().Count (o => o.transform.position.x % 3 == 0 && o.GetComponent<Rigidbody> ().velocity.z < 0));
	}

	[Fact]
	public void FullTiltSteersOffTheGroundAndTheFallKillsASecondLaterWithTheScoreFrozen ()
	{
		Play ("click Start\ntilt 1");
		var player = GameObject.Find ("Player");
		// Frames run until the player drops below y -1, for at most 600 frames, which is ten
		// seconds.
		for (var i = 0; i < 600 && player.transform.position.y >= -1; i++)
			PlayerLoop.Frame ();
		var score = GameObject.Find ("Score").GetComponent<Text> ();
		var frozen = score.text;
		// Death comes a second (60 frames) after the fall: the player is still there after 58
		// frames and gone after 61.
		Frames (58);
		Assert.NotNull (GameObject.Find ("Player"));
		Frames (3);
		Assert.True (GameObject.Find ("Player") == null && GameObject.Find ("DeathCubes").GetComponent<ParticleSystem> ().isPlaying && score.text == frozen);
	}

	[Fact]
	public void HittingAnObstacleKillsWithDeathCubesThenTheScoreScreenShowsAndTimeStops ()
	{
		var output = Play ("click Start\ntilt 0\nwait 20");
		var deathCubes = GameObject.Find ("DeathCubes");
		Assert.True (deathCubes.GetComponent<ParticleSystem> ().isPlaying && deathCubes.transform.position.y == 1 && Time.timeScale == 0);
		Assert.Contains (" gone buttons Replay Share Login Logout", output);
	}

	[Theory]
	[InlineData ("1000", 0), InlineData ("1001", 1), InlineData ("5000", 2), InlineData ("10000", 3), InlineData ("15000", 4)]
	public void StarsGoByTheFinalScore (string score, int stars)
	{
		Play ("wait 0");
		// Setting died directly skips playing until death; the next frame must then bring out the
		// Stars carrier.
		PlayerMovement.died = true;
		GameObject.Find ("Score").GetComponent<Text> ().text = score;
		PlayerLoop.Frame ();
		Assert.NotNull (GameObject.Find ("Stars"));
		Assert.Equal (stars, UnityEngine.Object.FindObjectsOfType<Image> ().Count (i => i.sprite != null));
	}

	[Fact]
	public void FacebookDialogsPauseTheGameAndCarryTheirValuesFriendsComeFromTheGraphAndReplayIsFresh ()
	{
		// Four levels up from the test's working folder is where the run expects
		// graph/me/friends.json; moving into tests afterwards leaves the query without that file.
		Directory.SetCurrentDirectory ("../../../..");
		var output = Play ("click Request\nclick Invite\nclick Friends\nclick Start\ntilt 1\nwait 5\nclick Login\nclick Share\nclick Replay\nwait 0");
		Assert.True (FB.IsInitialized && FB.IsLoggedIn && Time.timeScale == 1);
		// The backreference requires the score in the shared text to equal the one in the report.
		Assert.Matches ("(?s)score (\\d+) stars 0 player gone buttons Replay Share Login .* Score: \\1, ", output);
		// "(timeScale 0)" shows that the game was paused while the dialog printed; the last item
		// is the fresh scene after Replay.
		foreach (var shown in new [] { "request: Project Zero, Try to beat my score (timeScale 0)", "invite: https://", "log in: public_profile, email, user_friends", " friends Ann\nBob\n\n", "score 0 player (0.0, 1.0, 0.0) buttons Start Logout Request Invite Friends friends \n" })
			Assert.Contains (shown, output);
		Directory.SetCurrentDirectory ("tests");
		Assert.Contains ("no graph/me/friends.json\n", Play ("click Logout\nclick Friends"));
		Assert.False (FB.IsLoggedIn);
	}
}
