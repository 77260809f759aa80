/*
 * Shows the player's z distance as the score until death or a fall; the start button sets the
 * static flag that gates movement and spawning.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour {

	public Text scoreText;
	public Button startButton;
	public Transform player;
	public static bool started;
	public void Start()
	{
		started = false;
	}
	// Update is called once per frame
	void Update () {
		if (!PlayerMovement.died && !GenerateGround.fell) {
			// The "0" format rounds, so 123.6 shows as 124.
			scoreText.text = player.position.z.ToString ("0");
		}
	}

	public void StartButton()
	{
		started = true;
		startButton.gameObject.SetActive (false);
	}
}
