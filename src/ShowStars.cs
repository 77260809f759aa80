/*
 * After death, reads the score from this object's Text, fills stars by score band, and reveals the
 * star panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowStars : MonoBehaviour {

	Text score;
	int scoreToInt;

	public Sprite starSprite;
	public Image[] starImages;
	public GameObject starCarrier;
	// Use this for initialization
	void Start () {
		score = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerMovement.died) {
			int.TryParse (score.text, out scoreToInt);

			// Bands: above 1000 to 4999 fills one star, 5000 to 9999 two, 10000 to 14999 three,
			// 15000 and up four; 7200 gives two. A score of 1000 or less, or text that does not
			// parse (read as 0), fills none.
			if (scoreToInt > 1000 && scoreToInt < 5000) {
				starImages [0].sprite = starSprite;
			} else if (scoreToInt >= 5000 && scoreToInt < 10000) {
				starImages [0].sprite = starSprite;
				starImages [1].sprite = starSprite;
			} else if (scoreToInt >= 10000 && scoreToInt < 15000) {
				starImages [0].sprite = starSprite;
				starImages [1].sprite = starSprite;
				starImages [2].sprite = starSprite;
			} else if (scoreToInt >= 15000) {
				starImages [0].sprite = starSprite;
				starImages [1].sprite = starSprite;
				starImages [2].sprite = starSprite;
				starImages [3].sprite = starSprite;
			}

			starCarrier.SetActive (true);
		}
	}
}
