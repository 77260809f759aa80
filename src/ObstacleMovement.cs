using UnityEngine;

public class ObstacleMovement : MonoBehaviour {

	Rigidbody rb;
	public float forwardForce;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (ScoreScript.started && !PlayerMovement.died) {
			// Time.deltaTime inside FixedUpdate gives the fixed step, so the force per physics
			// step stays constant.
			rb.AddForce (0, 0, forwardForce * Time.deltaTime);
		} 
	}
}
