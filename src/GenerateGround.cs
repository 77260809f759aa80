/*
 * Keeps the ground under the player along z and detects falls below y = -1, then ends the run one
 * second later with the death particles.
 */
using UnityEngine;

public class GenerateGround : MonoBehaviour {

	public ParticleSystem deathCubes;
	public Transform deathCubesPosition;
	public Transform playerPos;
	public GameObject player;
	public static bool fell;
	// Use this for initialization
	void Start () {
		fell = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!PlayerMovement.died) {
			transform.position = new Vector3 (0, 0, playerPos.position.z);
		}
		if (!PlayerMovement.died && !fell) {
			if (playerPos.position.y < -1) {
				Invoke ("FellOff", 1.0f);
				// Setting fell at once means Update schedules FellOff only once.
				fell = true;
			}
		}
	}

	void FellOff()
	{
		PlayerMovement.died = true;
		deathCubesPosition.position = playerPos.position;
		Destroy (player);
		deathCubes.Play ();
	}
}
