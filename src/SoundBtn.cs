/*
 * Toggles a static sound flag on click, sets every AudioSource then in the scene to full or zero
 * volume, and shows the localized on or off label.
 */
using UnityEngine;

public class SoundBtn : MonoBehaviour {

    public static bool soundEnabled = true;
	// Use this for initialization
	void Start () {
        updateButton();
	}

    void OnMouseDown() {
        soundEnabled = !soundEnabled;
        // Only sources that exist at the click change, and ones created later keep their own
        // volume.
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < sources.Length; i++) {
            if (soundEnabled) {
                sources[i].volume = 1;
            } else {
                sources[i].volume = 0;
            }
        }
        updateButton();
    }

    void updateButton() {
        if (soundEnabled) {
            GetComponent<TextMesh>().text = Language.getStr("soundon");
        }else{
            GetComponent<TextMesh>().text = Language.getStr("soundoff");
        }
    }
}
