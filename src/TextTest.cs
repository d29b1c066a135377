/*
 * On start, swaps the TextMesh font for the HYXZY font from Resources and shows a fixed string.
 */
using UnityEngine;

public class TextTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<TextMesh>().font = null;
        GetComponent<TextMesh>().font = Resources.Load("HYXZY") as Font;
        GetComponent<TextMesh>().text = "像素星球";
	}
	
	void FixedUpdate () {
	
	}
}
