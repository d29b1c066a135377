/*
 * Clicking it plays the library's hide animation and rebuilds the menu.
 */
using UnityEngine;

public class ImageLibraryBackBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown () {
		FindObjectOfType<ImageLibraryContainer>().hide();
		FindObjectOfType<GameController>().showMenu();
	}
}
