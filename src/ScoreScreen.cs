/*
 * Shows the replay, share and login buttons one second after death and freezes time after three;
 * Restart reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreScreen : MonoBehaviour {


	Scene thisScene;
	public GameObject replayButton;
	public GameObject shareButton;
	public GameObject loginButton;
	// Use this for initialization
	void Start () {
		// StopTime leaves the time scale at 0 across a reload, so it is restored here.
		Time.timeScale = 1;
		thisScene = SceneManager.GetActiveScene ();
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerMovement.died) {
			Invoke ("StopTime", 3.0f);
			Invoke ("ShowButtons", 1.0f);
		}
	}

	public void Restart()
	{
		SceneManager.LoadScene (thisScene.name);
	}

	void StopTime()
	{
		Time.timeScale = 0;
	}

	void ShowButtons()
	{
		replayButton.SetActive (true);
		shareButton.SetActive (true);
		loginButton.SetActive (true);
	}
}
