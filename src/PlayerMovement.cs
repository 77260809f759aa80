/*
 * Moves the player forward, and sideways by device tilt, once the run has started. Touching an
 * object tagged "Obstacle" sets the static died flag that other scripts read, destroys the player
 * and plays particles at its last position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayerMovement : MonoBehaviour {
	public Rigidbody rb;
	public float forwardForce;
	public float sideWaysForce;
	public ParticleSystem deathCubes;
	public Transform deathCubesPosition;
	Scene thisScene;
	public static bool died;
	void Awake()
	{
		Application.targetFrameRate = 60;
	}
	// Use this for initialization
	void Start () {
		// Static fields keep their value across scene reloads, so died must be reset here for a
		// restarted run.
		died = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void FixedUpdate () {
		if (ScoreScript.started && !died) {
			rb.AddForce (0, 0, forwardForce * Time.deltaTime);
			rb.AddForce (Input.acceleration.x * sideWaysForce * Time.deltaTime, 0, 0);
		}
	}

	// Checking if colliding with obstacle
	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "Obstacle") {
			died = true;
			deathCubesPosition.position = transform.position;
			Destroy (gameObject);
			deathCubes.Play ();
		}
	}
}
