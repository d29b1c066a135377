/*
 * Clicking this object opens the highscore view of the session's social manager.
 */
using UnityEngine;

public class HighscoreBtn : MonoBehaviour {

	void OnMouseDown(){
		Session.getSocialManager().showHighscore();
	}

}
