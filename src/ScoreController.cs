/*
 * On wake, writes Session.score into the scene's ScoreText and animates it, then either destroys
 * the NewHighscore object or plays its animation, depending on Session.isNewHighscore.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        GameObject scoreObj = GameObject.Find("ScoreText");
        scoreObj.GetComponent<TextMesh>().text = "" + Session.score;
        scoreObj.GetComponent<Animator>().Play("ScoreTextShow");
        if (!Session.isNewHighscore) {
            GameObject.Destroy(GameObject.Find("NewHighscore"));
        } else {
            GameObject.Find("NewHighscore").GetComponent<Animator>().Play("NewHighscore");
        }
	}

}
