/*
 * Moves itself to the screen's top-right corner at its own depth, then shows the current puzzle
 * texture with a "n / total" counter.
 */
using UnityEngine;

public class ImageContainer : MonoBehaviour {

	private TextMesh textMesh;
	private MiniImage miniImage;

	void Awake(){
		// The depth passed is this object's z minus the camera's z, so the unprojected corner
		// keeps the object's own plane.
		Vector3 point1 = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, transform.position.z - Camera.main.transform.position.z));
		Debug.Log(point1+" "+Screen.width+" "+Screen.height);
		point1.z=transform.position.z;
		transform.position=point1;
		textMesh=transform.Find("Text").GetComponent<TextMesh>();
		miniImage=transform.Find("Image").GetComponent<MiniImage>();
	}

	public void setImage(Texture2D texture,int currentIndex,int total){
		miniImage.setTexture(texture);
		// The index is zero-based, so index 0 of 10 reads "1 / 10".
		setText(string.Empty+(currentIndex+1)+" / "+total);
	}

	public void setText(string text){
		textMesh.text=text;
	}

	/// <summary>
	/// Clearing the texture and text is how the game UI is hidden.
	/// </summary>
	public void hide(){
		miniImage.setTexture(null);
		setText(string.Empty);
	}

}
