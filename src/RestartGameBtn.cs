/*
 * On click, restarts through GameController and then closes the pause panel, which also clears the
 * paused flag.
 */
using UnityEngine;

public class RestartGameBtn : MonoBehaviour {

    void OnMouseDown() {
        FindObjectOfType<GameController>().restart();
        FindObjectOfType<PausePanel>().hide();
    }
	
}
