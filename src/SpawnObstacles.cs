using UnityEngine;

public class SpawnObstacles : MonoBehaviour {

	public GameObject[] obstacles;

	int rand;
	float timeBetweenSpawn;
	public float StartingTime;
	public float timer;

	public Vector3 offset;
	public Vector3 obstaclePosition;
	public Transform player;
	// Use this for initialization
	void Start () {
		timeBetweenSpawn = StartingTime;
	}
	
	// Update is called once per frame
	void Update () {
		if (ScoreScript.started && timer > 0.5f) {
			// timer shrinks by 0.01 per second of play, down to 0.5, so each new spawn interval is
			// a little shorter; after 100 seconds it has dropped by up to 1.
			timer -= 0.01f * Time.deltaTime;
		}

		if (!PlayerMovement.died && ScoreScript.started) {
			transform.position = new Vector3 (0, 1, player.position.z) + offset;
			if (timeBetweenSpawn <= 0) {
				rand = Random.Range (0, obstacles.Length);
				// The obstacle keeps its prefab's x position, taking only y and z from the
				// spawner.
				obstaclePosition = new Vector3 (obstacles [rand].transform.position.x, transform.position.y, transform.position.z);
				Instantiate (obstacles [rand], obstaclePosition, Quaternion.identity);
				timeBetweenSpawn = timer;
			} else {
				timeBetweenSpawn -= Time.deltaTime;
			}
		}
	}
}
