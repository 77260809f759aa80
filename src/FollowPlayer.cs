using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	public Transform player;
	public Transform deathCubes;
	public Vector3 offset;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Once died is set the player object is destroyed, so the camera stops following rather
		// than reading a destroyed transform.
		if (!PlayerMovement.died) {
			transform.position = player.position + offset;
		}
	}

}
