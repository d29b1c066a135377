/*
 * Score display that counts up or down toward a target over fixed updates instead of jumping.
 * setScore also re-enables the text that hide turns off.
 */
using UnityEngine;

public class ScoreContainer : MonoBehaviour {

    TextMesh scoreText;
    int currentScore;
    int targetScore;
	// Use this for initialization
	void Awake () {
        scoreText = transform.Find("ScoreText").GetComponent<TextMesh>();
	}
	
    public void setScore(int score,bool direct = false) {
         scoreText.GetComponent<Renderer>().enabled = true;
        if (direct) {
            // direct skips the count so the text matches at once.
            currentScore = targetScore = score;
            scoreText.text = currentScore + "";
        } else {
            targetScore = score;
        }
    }

    public void hide() {
        scoreText.GetComponent<Renderer>().enabled = false;
    }



	void FixedUpdate () {
        if (currentScore != targetScore) {
            // Moves 211 points per fixed step and clamps at the target, e.g. from 0 to 500 the
            // text shows 211, 422, then 500.
            int sign = (int)Mathf.Sign(targetScore - currentScore);
            currentScore += sign * 211;
            if (sign > 0 && currentScore >= targetScore || sign < 0 && currentScore <= targetScore)
            {
                currentScore = targetScore;
            }
            scoreText.text = currentScore + "";
        }
	}
}
