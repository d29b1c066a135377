/*
 * Hides the menu or the result screen if either is present, then asks GameController to open the
 * image library.
 */
using UnityEngine;

public class ImageLibraryBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown () {
		MenuContainer menuContainer=FindObjectOfType<MenuContainer>();
		if(menuContainer!=null){
			menuContainer.hide();
		}
		ResultContainer resultContainer=FindObjectOfType<ResultContainer>();
		if(resultContainer!=null){
			resultContainer.hide();
		}
		FindObjectOfType<GameController>().showImageLib();
	}
}
