/*
 * Builds the main menu: Awake fills four child text labels with localized strings and plays the
 * show animation. show and hide play matching Animator states and pass the same call to a
 * CrossPromotionFlag in the scene, if one exists. Escape quits the application.
 */
using UnityEngine;

public class MenuContainer : MonoBehaviour {

	private Animator animator;

	// Use this for initialization
	void Awake () {
		TextMesh name = transform.Find("NameLabel").GetComponent<TextMesh>();
		TextMesh mNewGame = transform.Find("PlayAgain").GetComponent<TextMesh>();
		TextMesh mHighscore = transform.Find("Highscore").GetComponent<TextMesh>();
		TextMesh mImageLib = transform.Find("ImageLib").GetComponent<TextMesh>();

		name.text = Language.getStr("pixelPlanet");
		mNewGame.text = Language.getStr("startGame");
		mHighscore.text = Language.getStr("showHighscores");
		mImageLib.text = Language.getStr("imageLibrary");
	
		// The Animator must be cached before show() runs, because show plays a state on it right
		// away.
		animator = GetComponent<Animator>();
		show();
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	public void show() {
		animator.Play("MenuShow");
		CrossPromotionFlag flag = FindObjectOfType<CrossPromotionFlag>();
		if (flag != null) {
			flag.show();
		}
	}
	public void hide() {
		animator.Play("MenuHide");
		CrossPromotionFlag flag = FindObjectOfType<CrossPromotionFlag>();
		if (flag != null) {
			flag.hide();
		}
	}
	public void remove() {
		Destroy(gameObject);
	}
}
