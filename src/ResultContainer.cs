/*
 * Result screen that fills its child labels with localized text and the session score, hides the
 * new-highscore label unless Session flags one, and starts its show animation as soon as it wakes.
 * hide only plays the exit animation, and remove destroys the object.
 */
using UnityEngine;


public class ResultContainer : MonoBehaviour {

    
    Animator animator;

	// Use this for initialization
	void Awake () {

        transform.Find("ScoreLabel").GetComponent<TextMesh>().text = Language.getStr("score");
        transform.Find("NewHighscore").GetComponent<TextMesh>().text = Language.getStr("newHighscore");
        transform.Find("PlayAgain").GetComponent<TextMesh>().text = Language.getStr("playAgain");
        transform.Find("Highscore").GetComponent<TextMesh>().text = Language.getStr("showHighscores");
        transform.Find("ImageLib").GetComponent<TextMesh>().text = Language.getStr("imageLibrary");
        transform.Find("ToMenu").GetComponent<TextMesh>().text = Language.getStr("backToMenu");



        animator = GetComponent<Animator>();
        transform.Find("ScoreText").GetComponent<TextMesh>().text = "" + Session.score;
        


        if (!Session.isNewHighscore) {
            // Only the renderer is switched off, so the label object still exists for
            // transform.Find.
            transform.Find("NewHighscore").GetComponent<Renderer>().enabled = false;
        }
        show();
	}

    // play run animation
    public void show() {
        animator.Play("ResultShow");
    }

    public void hide() {
        animator.Play("ResultHide");
    }

    public void remove() {
        GameObject.Destroy(gameObject);
    }
}
