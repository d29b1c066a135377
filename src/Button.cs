/*
 * Plays the tap sound from the scene's EffectSound when the object is pressed.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	void OnMouseDown()
	{
		FindObjectOfType<EffectSound>().playTap();
	}

	void OnMouseUp()
	{
	}
}
