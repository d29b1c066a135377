/*
 * Labels itself with the localized pause text and, on click, leaves pausing to the scene's
 * PausePanel.
 */
using UnityEngine;

public class PauseBtn : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        GetComponent<TextMesh>().text = Language.getStr("pause");
	}

    void OnMouseDown() {
        FindObjectOfType<PausePanel>().show();
    }
	
}
