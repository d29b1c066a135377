/*
 * Pause menu that sets GameController.paused, moves itself to x = 0 to show or to x = 100 to park,
 * and plays matching animations on itself and on PauseBtnContainer. Start hides it, so a scene
 * opens unpaused with the panel off-screen.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        transform.Find("ContinueGameBtn").GetComponent<TextMesh>().text = Language.getStr("continueGame");
        transform.Find("RestartGameBtn").GetComponent<TextMesh>().text = Language.getStr("restartGame");
        transform.Find("ExitToMenu").GetComponent<TextMesh>().text = Language.getStr("exitToMenu");
	}
	
	void Start () {
        hide();
	}

    public void show() {
        GameController.paused = true;
        // Pausing also brings up the HowToPlay panel, while hide closes it again only when
        // currentImage is not 0.
        FindObjectOfType<HowToPlay>().show();
        Vector3 position = transform.position;
        position.x = 0;
        transform.position = position;
        GetComponent<Animator>().Play("PausePanelShow");
        GameObject.Find("PauseBtnContainer").GetComponent<Animator>().Play("PauseBtnHide");
    }

    public void hide() {
        GameController.paused = false;
        GetComponent<Animator>().Play("PausePanel");
        Vector3 position = transform.position;
        position.x = 100;
        transform.position = position;
        GameController controller = FindObjectOfType<GameController>();
        if (controller.currentImage != 0){
            controller.howToPlay.hide();
        }
        // Once the controller is exiting, the pause button is not brought back.
        if(!controller.isExit){
            GameObject.Find("PauseBtnContainer").GetComponent<Animator>().Play("PauseBtnShow");
        }
    }
}
