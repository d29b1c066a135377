/*
 * Pressing this object hides the scene's PausePanel.
 */
using UnityEngine;

public class ContinueGameBtn : MonoBehaviour
{
	void OnMouseDown ()
	{
		FindObjectOfType<PausePanel>().hide();
	}
}
