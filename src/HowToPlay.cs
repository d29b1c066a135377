/*
 * Fills the four help lines from Language in Awake and toggles the panel between its show and hide
 * animations. A click flips the state. GameController also calls show and hide directly.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour {

	private Animator animator;
	/// <summary>
	/// Starts as shown, so the first click plays the hide animation.
	/// </summary>
	private bool isShown=true;

	void Awake(){
		transform.Find("HowToPlay0").GetComponent<TextMesh>().text=Language.getStr("howToPlay");
		transform.Find("HowToPlay1").GetComponent<TextMesh>().text=Language.getStr("howToPlay1");
		transform.Find("HowToPlay2").GetComponent<TextMesh>().text=Language.getStr("howToPlay2");
		transform.Find("HowToPlay3").GetComponent<TextMesh>().text=Language.getStr("howToPlay3");
		animator=GetComponent<Animator>();
	}

	public void show(){
		isShown=true;
		animator.Play("HowToPlayShow");
	}

	public void hide(){
		isShown=false;
		animator.Play("HowToPlayHide");
	}

	void OnMouseDown(){
		if(isShown){
			hide();
		}else{
			show();
		}
	}

}
