/*
 * Restarts the game from a click, routed through SocialManager's advert step.
 */
using UnityEngine;

public class PlayAgain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnMouseDown() {
        // Added before the call below, because when no ad plays, AdvShown fires and clears its
        // listeners at once.
        Session.getSocialManager().AdvShown.AddListener(delegate {
            FindObjectOfType<GameController>().startGame();
        });
        Session.getSocialManager().AttempShowAds();
    }
	
}
